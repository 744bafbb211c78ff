/*
 * Plays the Unity player's part: sets a default data folder, boots the game, advances 1/60 s
 * frames until startup finishes or 600 frames pass, then prints the folder, frame count, wallet
 * and reminder count, exiting 0 on success, 1 otherwise.
 */
using System;
using System.IO;
using DalmeTor.StartUp;
using IxvoVia.DeepLinking;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: points the data folder somewhere, starts the game, runs frames
/// until startup has finished and prints what came back.
/// </summary>
public static class ExampleMain
{
    public static int Main()
    {
        // Only a missing or empty variable is replaced, so a path the caller set wins.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROGRAM_PERSISTENT_DATA_PATH")))
        {
            Environment.SetEnvironmentVariable("PROGRAM_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "program-example"));
        }

        GCStartUpManager startUpManager = GameBoot.Start();
        int frames = 0;
        // The 600-frame cap bounds the wait to ten simulated seconds, so a boot that never
        // finishes cannot hang the program.
        while (!startUpManager.StartupFinished && frames < 600)
        {
            EngineLoop.AdvanceFrame(1f / 60f);
            frames++;
        }

        GameItemsConfig items = ServiceLocator.GetService<GameConfigService>().GameItemConfig;
        Console.WriteLine("Data folder: " + Application.persistentDataPath);
        Console.WriteLine(startUpManager.StartupFinished ? "Startup finished after " + frames + " frames." : "Startup did not finish.");
        Console.WriteLine("Wallet: " + items.GetNumConsumableOwned<GoldConsumable>() + " gold, " + items.GetNumConsumableOwned<GemConsumable>() + " gems.");
        Console.WriteLine("Reminders scheduled: " + NotificationManager.Instance.ScheduledNotifications.Count);
        return startUpManager.StartupFinished ? 0 : 1;
    }
}
