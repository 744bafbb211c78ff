// Stand-in for the ad SDK's integration analyzer, which opens the SDK's test suite. There is
// no suite to open here: each opening is counted and written to the log.
using UnityEngine;

namespace FyberPlugin
{
    /// <summary>
    /// The ad SDK's integration test suite.
    /// </summary>
    public static class IntegrationAnalyzer
    {
        /// <summary>
        /// How many times the test suite has been opened.
        /// </summary>
        public static int TimesShown { get; private set; }

        /// <summary>
        /// Opens the test suite.
        /// </summary>
        public static void ShowTestSuite()
        {
            TimesShown++;
            Debug.Log("Fyber - integration test suite opened");
        }
    }
}
