using System.Linq;
using UnityEngine;
using Xunit;
using static TestLevels;

public class ItemTests
{
    [Fact]
    public void Debug1()
    {
        SceneBuilder.Ended = false;
        PlayerPrefs.DeleteAll();
        GlobalSetup.bot = true;
        SceneBuilder.StartDev(System.IO.Path.Combine(System.AppContext.BaseDirectory, "levels", "kinds.json"));
        for (int i = 0; i < 400; i++)
        {
            Engine.Frame(0.05f);
            if (i % 20 == 0)
            {
                System.Console.WriteLine("frame " + i + " ready " + The.gameLogic.IsReady() + " moves " + The.gameLogic.moves + " playing " + The.gameLogic.IsGamePlaying() + " input " + The.gameLogic.IsInputLocked());
                Printer.Print();
                foreach (Cell c in The.gameLogic.cells)
                    if (c.candy != null && (!c.candy.Ready || c.candy.IsLocked())) System.Console.WriteLine(c.column + "," + c.row + " " + c.candy.GetKind() + " ready " + c.candy.Ready + " locked " + c.candy.IsLocked() + " " + c.candy.transform.localPosition + " " + c.localPosition);
            }
        }
        System.IO.File.WriteAllLines("/tmp/dbg/log.txt", Engine.Log);
        System.IO.File.WriteAllLines("/tmp/dbg/snd.txt", Engine.PlayedClips.GroupBy(x => x).Select(g => g.Key + " " + g.Count()));
    }
}
