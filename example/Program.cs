// Starts the game and plays it from the commands typed on standard input, one a line.
var host = new Example.Host();
string line;
while ((line = System.Console.ReadLine()) != null) host.Run(line);
