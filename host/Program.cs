// The host example: does Unity's part. It builds the scene, runs the first frame, then reads commands from
// standard input, one a line, each followed by a frame:
//   wait SECONDS | tap Type.Method [ARG] | key KEYCODE | pause | resume | print Type.member.member...
// It stops at the end of input or on Application.Quit.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        SceneBuilder.Build();
        PlayerLoop.RunFrame(Commands.FrameTime);
        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
        return 0;
    }
}
