// The start: builds the scene, then plays it from the words typed on standard input, printing the screen after each line.
using System;

Scene scene = new Scene();
Console.Write(scene.Screen());
string line;
// ReadLine returns null at end of input, which ends the loop; words not understood print before
// the new screen.
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.Write(scene.Type(line));
    Console.Write(scene.Screen());
}
