using System;

Player.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Player.Execute(line);
}
Player.Execute("quit");
