using UnityEngine;

public class ColorLerper : MonoBehaviour
{
    public Color startColor;
    public Color endColor;
    public float speed = 1.0f;

    public bool repeatable;
    private float startTime;
    Material material;

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }
    public void Init(Material _material)
    {
        material = _material;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing happens until Init supplies a material.
        if(material != null)
        {
            if(!repeatable)
            {
                // Lerp clamps t to 0..1, so with speed 2 the end colour is reached after 0.5 s and
                // held.
                float t = (Time.time - startTime) * speed;
                material.color = Color.Lerp(startColor,endColor,t);
            }
            else
            {
                // Speed sets the rate: each cycle takes 2π / speed seconds, and the negative half
                // clamps to startColor.
                float t = Mathf.Sin((Time.time - startTime) * speed);
                material.color = Color.Lerp(startColor,endColor,t);
            }
        }
    }

}
