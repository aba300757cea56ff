/*
 * Tests saving and replaying the recorded GIF, the reminders scheduled when the app is left, and
 * coroutines that switch between the main thread and a background thread. The Session advances the
 * game by scripted waits, and the last test also uses them to pump the coroutine until it
 * finishes.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using CielaSpike;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;

public class ReplayTests
{
    [Fact]
    public void SavedGifIsWrittenThenLoadedAndPlayed()
    {
        using var s = new Session();
        s.Do("wait 2");
        string saved = s.Do("tap SaveGifButton", "wait 0.2");
        string path = Path.Combine(Application.persistentDataPath, "TheGif.gif");
        Assert.True(File.Exists(path));
        Assert.Contains("OnFileSaved", saved);
        UniGifImage player = Session.Find<UniGifImage>();
        Assert.Equal(UniGifImage.State.Playing, player.nowState);
        Assert.True(player.frameCount > 1);

        // Resetting the player to None makes ShowGifButton prove that it restarts playback.
        player.nowState = UniGifImage.State.None;
        s.Do("tap ShowGifButton", "wait 0.5");
        Assert.Equal(UniGifImage.State.Playing, player.nowState);
        Assert.NotEqual(0, player.currentFrame);
    }

    [Fact]
    public void LeavingWithATankNotFullSchedulesTheFiveReminders()
    {
        using var s = new Session();
        s.Do("tap StartButton", "wait 1", "leave");
        Assert.Equal(5, AndroidNotificationCenter.Scheduled.Count);
        // The second reminder fires when the next fuel unit is due, six minutes after the run
        // started, minus the second already waited.
        TimeSpan untilFull = AndroidNotificationCenter.Scheduled[1].FireTime - DateTime.Now;
        Assert.InRange(untilFull.TotalSeconds, 355, 360);
        Assert.Equal("Wakeup Call!", AndroidNotificationCenter.Scheduled[2].Title);

        AndroidNotificationCenter.Scheduled.Clear();
        FullPanel.SetFullLeft(8);
        s.Do("return", "leave");
        // With a full tank one reminder fewer is scheduled, four instead of five.
        Assert.Equal(4, AndroidNotificationCenter.Scheduled.Count);
    }

    /// <summary>
    /// An empty MonoBehaviour that only hosts the coroutine.
    /// </summary>
    class Worker : MonoBehaviour { }

    [Fact]
    public void AsyncCoroutineRunsItsMiddleOffTheMainThread()
    {
        using var s = new Session();
        int main = Environment.CurrentManagedThreadId;
        int first = 0, middle = 0, last = 0;
        // Records the thread of each stage: JumpBack moves the middle stage to a background thread
        // and JumpToUnity returns the rest to the main thread.
        IEnumerator Routine()
        {
            first = Environment.CurrentManagedThreadId;
            yield return Ninja.JumpBack;
            Thread.Sleep(50);
            middle = Environment.CurrentManagedThreadId;
            yield return Ninja.JumpToUnity;
            last = Environment.CurrentManagedThreadId;
        }
        new GameObject("Worker", typeof(Worker)).GetComponent<Worker>().StartCoroutineAsync(Routine());
        // The stage before the first yield runs at once on the calling main thread.
        Assert.Equal(main, first);
        // Steps the game until the last stage has run, with a limit of 10 real seconds.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (last == 0 && clock.Elapsed.TotalSeconds < 10) s.Do("wait 0.05");
        Assert.NotEqual(main, middle);
        Assert.NotEqual(0, middle);
        Assert.Equal(main, last);
    }
}
