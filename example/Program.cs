using System;
using System.Collections.Concurrent;
using System.Threading;

/// <summary>
/// The start: builds the scene, runs its frames in real time and takes typed commands, one a line,
/// from standard input (see Host.Help). Standard output carries only what the commands print.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host(true);
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        while (!lines.IsCompleted)
        {
            string line;
            if (lines.TryTake(out line))
            {
                string output = host.Execute(line);
                if (output == null) break;
                if (output.Length > 0) Console.WriteLine(output);
            }
            host.Frame();
        }
        Environment.Exit(0);
    }
}
