// Stand-in for the GIF recorder (Moments.Recorder) and the GIF player (UniGifImage). There is no
// renderer, so the camera's frames are blank placeholders; the GIF itself is written and read with
// SixLabors.ImageSharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;

namespace Moments
{
    /// <summary>Keeps the camera's latest frames while recording and saves them as a GIF.</summary>
    public class Recorder : MonoBehaviour
    {
        [SerializeField] int FramePerSecond = 15;
        [SerializeField] int BufferSize = 45;
        [SerializeField] int Width = 64;
        [SerializeField] int Height = 64;

        public Action OnPreProcessingDone;
        public Action<int, float> OnFileSaveProgress;
        public Action<int, string> OnFileSaved;

        readonly Queue<Image<Rgba32>> frames = new Queue<Image<Rgba32>>();
        bool recording;
        float nextFrame;
        int lastId;

        public void Record() => recording = true;

        void Update()
        {
            if (!recording || Time.time < nextFrame) return;
            nextFrame = Time.time + 1f / FramePerSecond;
            frames.Enqueue(new Image<Rgba32>(Width, Height));
            if (frames.Count > BufferSize) frames.Dequeue().Dispose();
        }

        /// <summary>Stops recording and writes persistentDataPath/filename.gif.</summary>
        public void Save(string filename)
        {
            if (frames.Count == 0)
            {
                Debug.LogWarning("Nothing to save. Maybe you forgot to start the recorder?");
                return;
            }
            recording = false;
            // Encoding and progress reports happen here at once on the calling thread, whereas the
            // Moments recorder encodes on a worker thread and calls back later.
            int id = ++lastId;
            string path = Path.Combine(Application.persistentDataPath, filename + ".gif");
            using (var gif = new Image<Rgba32>(Width, Height))
            {
                OnPreProcessingDone?.Invoke();
                int done = 0;
                foreach (Image<Rgba32> frame in frames)
                {
                    gif.Frames.AddFrame(frame.Frames.RootFrame).Metadata.GetGifMetadata().FrameDelay = 100 / FramePerSecond;
                    OnFileSaveProgress?.Invoke(id, (float)++done / frames.Count);
                }
                gif.Frames.RemoveFrame(0);
                gif.SaveAsGif(path);
            }
            OnFileSaved?.Invoke(id, path);
        }
    }
}

/// <summary>Reads a GIF from a file:// address or a path, decodes its frames and plays them.</summary>
public class UniGifImage : MonoBehaviour
{
    public enum State { None, Loading, Ready, Playing }

    public State nowState = State.None;
    public int frameCount;
    public int currentFrame;

    readonly List<float> delays = new List<float>();
    float frameTimer;

    public void SetGifFromUrl(string url, bool autoPlay) => StartCoroutine(SetGifFromUrlCoroutine(url, autoPlay));

    public IEnumerator SetGifFromUrlCoroutine(string url, bool autoPlay)
    {
        nowState = State.Loading;
        // Only a local path is read here; the UniGif player downloads the address, so a web URL
        // that works there logs this error instead.
        string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        if (!File.Exists(path))
        {
            Debug.LogError("UniGifImage: no GIF at " + url);
            nowState = State.None;
            yield break;
        }
        delays.Clear();
        using (Image<Rgba32> gif = SixLabors.ImageSharp.Image.Load<Rgba32>(path))
        {
            foreach (ImageFrame<Rgba32> frame in gif.Frames)
            {
                delays.Add(Math.Max(1, frame.Metadata.GetGifMetadata().FrameDelay) / 100f);
            }
        }
        yield return null;
        frameCount = delays.Count;
        currentFrame = 0;
        nowState = autoPlay ? State.Playing : State.Ready;
        Debug.Log("UniGifImage: " + frameCount + " frames from " + path + (autoPlay ? ", playing" : string.Empty));
    }

    void Update()
    {
        if (nowState != State.Playing) return;
        // Playback only advances currentFrame and draws nothing, whereas the UniGif player puts
        // each frame's texture on its RawImage.
        frameTimer += Time.deltaTime;
        if (frameTimer < delays[currentFrame]) return;
        frameTimer = 0;
        currentFrame = (currentFrame + 1) % frameCount;
    }
}
