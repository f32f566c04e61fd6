// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.Guide (the Xbox LIVE guide,
// marketplace and message boxes). No guide is ever shown: IsVisible is false, and ShowMarketplace
// and BeginShowMessageBox print what they were asked to show and change nothing. IsTrialMode is
// the purchase check: it answers true (not paid) and stays so; only a test's own call to
// SetTrialModeForTest changes it. The storage device selector is in Guide.Storage.cs.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static partial class Guide
    {
        private static volatile bool trialMode = true;

        /// <summary>
        /// True: the game has not been paid for. Nothing in the game or its start-up sets it.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return trialMode; }
        }

        /// <summary>
        /// For tests only: lets a test check the paid (false) and unpaid (true) paths.
        /// </summary>
        public static void SetTrialModeForTest(bool isTrialMode)
        {
            trialMode = isTrialMode;
        }

        /// <summary>
        /// No guide is ever shown.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Guide.ShowMarketplace({0}): no marketplace here; nothing was bought.", player);
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("Guide.BeginShowMessageBox({0}, {1}): \"{2}\": \"{3}\" [{4}]", player, icon, title, text, string.Join(", ", buttons ?? new string[0]));
            CompletedAsyncResult result = new CompletedAsyncResult(state, null);
            if (callback != null)
                callback(result);
            return result;
        }
    }
}
