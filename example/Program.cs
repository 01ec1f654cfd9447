/*
 * Takes the save directory from the "--save" argument, or "save" under the working directory, and
 * starts a GameRunner. It then passes each non-blank input line, split on spaces, to the runner
 * and prints the reply. Reading stops at "quit" or at the end of input, and then Quit runs.
 */
using System;
using System.IO;

/// <summary>
/// The start: does Unity's part (scenes, prefabs, frames) and reads typed commands, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string saveDir = Path.Combine(Directory.GetCurrentDirectory(), "save");
        // The bound stops one short so that args[i + 1] always exists. The last "--save" wins, and
        // a trailing "--save" with no value is ignored.
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--save")
            {
                saveDir = args[i + 1];
            }
        }

        GameRunner runner = new GameRunner(saveDir);
        runner.Start();

        string line;
        // A null line marks the end of input, which ends the loop like "quit".
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            try
            {
                Console.Write(runner.Command(words));
            }
            catch (ArgumentException e)
            {
                // Only an ArgumentException is reported here; reading then goes on with the next
                // line.
                Console.WriteLine(e.Message);
            }
        }
        runner.Quit();
        return 0;
    }
}
