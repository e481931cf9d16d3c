// The runner: reads a script of "FRAMES: INPUT, INPUT…" lines, holds those inputs for that many frames through the
// stage scene, and prints what the screen shows after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ERCharacter;
using UnityEngine;

/// <summary>
/// Reads a script from the file named by the first argument, or from standard input, and builds one
/// Stage before the first line, so state carries over from line to line. Each line loses any '#'
/// comment and its outer blanks, empty lines are skipped, and the rest splits at the first colon
/// into a frame count and a comma-separated input list. Hold sets those inputs and steps
/// Engine.Frame that many times. Print then writes the frame number, each seated fighter, the other
/// spawned objects, the camera and the last frame's GUI records. A line without a count and a colon
/// ends the run with code 1, and the end of input returns 0.
/// </summary>
public static class Program
{
    public static int Main(string[] a_sArgs)
    {
        TextReader l_Reader = a_sArgs.Length > 0 ? File.OpenText(a_sArgs[0]) : Console.In;
        Stage l_Stage = new Stage();
        string l_sLine;
        while ((l_sLine = l_Reader.ReadLine()) != null)
        {
            l_sLine = l_sLine.Split('#')[0].Trim();
            if (l_sLine.Length == 0) continue;
            string[] l_sParts = l_sLine.Split(new[] { ':' }, 2);
            int l_iFrames;
            if (l_sParts.Length < 2 || !int.TryParse(l_sParts[0], out l_iFrames))
            {
                Console.Error.WriteLine("Not a script line (FRAMES: INPUT, INPUT...): " + l_sLine);
                return 1;
            }
            Hold(l_iFrames, l_sParts[1].Split(',').Select(l_s => l_s.Trim()).Where(l_s => l_s.Length > 0));
            Print(l_Stage);
        }
        return 0;
    }

    //>Holds the inputs for that many frames: "P1 Horizontal=-1" is an axis, any other a button or key.
    public static void Hold(int a_iFrames, IEnumerable<string> a_lstInputs)
    {
        Dictionary<string, float> l_dicAxes = new Dictionary<string, float>();
        List<string> l_lstHeld = new List<string>();
        foreach (string l_sInput in a_lstInputs)
        {
            string[] l_sAxis = l_sInput.Split('=');
            // The value is read with the invariant culture, so '-0.5' parses the same on any
            // machine. A value that does not parse throws and ends the run.
            if (l_sAxis.Length == 2) l_dicAxes[l_sAxis[0].Trim()] = float.Parse(l_sAxis[1], CultureInfo.InvariantCulture);
            else l_lstHeld.Add(l_sInput);
        }
        // SetInput replaces the whole input set, so anything not listed on this line counts as
        // released.
        Engine.SetInput(l_dicAxes, l_lstHeld);
        for (int i = 0; i < a_iFrames; ++i) Engine.Frame();
    }

    public static void Print(Stage a_Stage)
    {
        Console.WriteLine("frame " + Time.frameCount);
        List<GameObject> l_lstFighters = new List<GameObject>();
        for (int i = 1; i <= 4; ++i)
        {
            CharacterBase l_Fighter = a_Stage.Fighter(i);
            if (l_Fighter == null) continue;
            l_lstFighters.Add(l_Fighter.gameObject);
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  P{0} {1} at {2} facing {3} {4} health {5:F1}%", l_Fighter.getInputID(),
                l_Fighter.name, (Vector2)l_Fighter.transform.position, l_Fighter.getDirectionFaceRight() ? "right" : "left", l_Fighter.m_PlayState, l_Fighter.m_fHealth));
        }
        foreach (GameObject l_GO in Engine.Spawned.Where(l_GO => !l_lstFighters.Contains(l_GO)))
        {
            Console.WriteLine("  " + l_GO.name + " at " + (Vector2)l_GO.transform.position);
        }
        Console.WriteLine("  camera at " + (Vector2)a_Stage.m_Camera.transform.position);
        foreach (GUIDrawn l_Drawn in Engine.Drawn) Console.WriteLine("  gui " + l_Drawn);
    }
}
