/*
 * Records the screen without stop using a Moments Recorder started in Start. SaveGif saves the
 * recording under theName; when OnFileSaved fires, the path is stored, a flag is set and recording
 * starts again. The next Update loads that file into the UniGifImage. ShowGif loads from a URL
 * built from persistentDataPath instead.
 */
using UnityEngine;
using Moments;

[RequireComponent(typeof(Recorder))]
public class GifManager : MonoBehaviour 
{
    [SerializeField] Recorder recorder;
    [SerializeField] UniGifImage GifImage;
    public string GifFilePath = string.Empty;
    string theName = "TheGif";
    bool GifIsLoaded = false;
    void Start () 
    {
        recorder = GetComponent<Moments.Recorder>();
        GifImage = FindObjectOfType<UniGifImage>();
        recorder.Record();
        recorder.OnPreProcessingDone = OnProcessingDone;
        recorder.OnFileSaveProgress = OnFileSaveProgress;
        recorder.OnFileSaved = OnFileSaved;
    }
    void Update()
    {
        if(GifIsLoaded)
        {
            // Cleared before loading so each saved file is loaded once.
            GifIsLoaded = false;
            GifImage.SetGifFromUrl(GifFilePath, true);
        }
    }
    void OnProcessingDone()
    {
        print("OnProcessingDone");
        GifIsLoaded = false;
    }
    void OnFileSaveProgress(int id, float percent)
    {
        print("OnFileSaveProgress");
    }

    void OnFileSaved (int id, string filepath)
    {
        print("OnFileSaved");
        GifFilePath = filepath;
        GifIsLoaded = true;
        recorder.Record();
    }

    public void SaveGif()
    {
        print("SaveGif");
        recorder.Save(theName);
    }
    public void ShowGif()
    {
        string url = "file://";
        url += Application.persistentDataPath;
        url = url + "/" + theName + ".gif";
        print("s:" + url);
        if (!string.IsNullOrEmpty(GifFilePath))
        {
            print("GP: " + GifFilePath);
        }

        StartCoroutine(GifImage.SetGifFromUrlCoroutine(url, true));
    }
}
