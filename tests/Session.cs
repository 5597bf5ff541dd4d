using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the player starts it, on a saved file of its own, with what it prints.
public sealed class Session : IDisposable
{
    public static readonly int _nToday = (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;

    readonly StringWriter _output = new StringWriter();
    readonly TextWriter _console = Console.Out;
    readonly string _sPathPrefs = Path.GetTempFileName();
    Player _player;

    public Session(params string[] saved)
    {
        File.WriteAllLines(_sPathPrefs, saved);
        Console.SetOut(_output);
        restart();
    }

    // Starts again from the saved file and waits for the menu's intro.
    public void restart()
    {
        _player = new Player(_sPathPrefs);
        _player.run("wait 2");
    }

    // Runs the commands and returns what they printed.
    public string run(params string[] commands)
    {
        int from = _output.GetStringBuilder().Length;
        foreach (string command in commands)
            _player.run(command);
        return _output.ToString().Substring(from);
    }

    public string saved(string key)
    {
        return File.ReadAllLines(_sPathPrefs).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
    }

    // Taps when the incoming block is this near the centre, then waits for the landing. At 2.7 the role
    // lands once the block has stopped in the middle; at 4.3 it lands on the block still moving.
    public string jumpOnBlock(float fNear = 2.7f)
    {
        for (int n = 0; n < 600; n++)
        {
            GameObject obj = gameManager._scriptSpawn.getFinalBlock();
            block incoming = obj ? obj.GetComponent<block>() : null;
            if (incoming && incoming._state == E_BLOCK_STATUS.EBS_MOVE && Mathf.Abs(obj.transform.position.x) <= fNear
                && gameManager._scriptRole._state == E_ROLE_STATUS.ERS_STAND)
                return run("tap", "wait 1.3");
            run("wait 0.02");
        }
        throw new Exception("no block came");
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        File.Delete(_sPathPrefs);
    }
}
