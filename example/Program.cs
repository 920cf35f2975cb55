using System;
using UnityEngine;

// Starts the boot scene, then reads one command a line and prints the screen after each.
Host.Boot();
Console.Write(Host.Screen() + "> ");
string line;
while ((line = Console.ReadLine()) != null)
{
    Host.Do(line);
    if (Engine.quit)
        break;
    Console.Write(Host.Screen() + "> ");
}
