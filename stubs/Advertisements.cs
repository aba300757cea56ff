// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service that plays nothing. Show answers
// Finished at once; a test's own call to AnswerWith makes it answer Skipped or Failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult answer = ShowResult.Finished;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine("Ads: initialized for " + gameId);
        }

        public static bool IsReady() => isInitialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ads: showing " + placementId + ", " + answer);
            options.resultCallback?.Invoke(answer);
        }

        /// <summary>For tests: the result every later Show answers.</summary>
        public static void AnswerWith(ShowResult result) => answer = result;

        /// <summary>For tests: back to a service that is not initialized and answers Finished.</summary>
        public static void Reset()
        {
            isInitialized = false;
            answer = ShowResult.Finished;
        }
    }
}
