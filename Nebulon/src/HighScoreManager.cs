using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.ObjectModel;

namespace Nebulon
{
    /// <summary>
    /// Loads and saves the local high score containing Gamertag, score and rank data.
    /// </summary>
    public static class HighScoreManager
    {
        public struct stHighScore
        {
            public string gamerTag;
            public string rank;
            public int score;
        }

        public static stHighScore CurrentHiScore;

        /// <summary>
        /// Always leaves CurrentHiScore set. It uses an empty tag, empty rank and zero score when
        /// there is no device, no file, or any read or parse error.
        /// </summary>
        public static void LoadHighScore(clsGameBase objGame)
        {
            // PROVIDE DEFAULTS TO STOP ANY RUNTIME ERRORS
            CurrentHiScore.gamerTag = "";
            CurrentHiScore.rank = "";
            CurrentHiScore.score = 0;

            // The catch swallows every failure, so callers cannot tell a missing file from a
            // damaged one.
            try
            {
                // IF THE STORAGE DEVICE DOES NOT EXIST PROVIDE A DEFAULT HIGH SCORE ROLL
                if (objGame.StorageDeviceManager.Device == null)
                {
                    CurrentHiScore.gamerTag = "";
                    CurrentHiScore.rank = "";
                    CurrentHiScore.score = 0;
                    return;
                }

                // GET THE STORAGE CONTAINER ON THE STORAGE DEVICE
                using StorageContainer container = objGame.StorageDeviceManager.Device.OpenContainer("Nebulon");

                // BUILD THE FULL FILEPATH TO THE HIGH SCORE FILE TO LOAD
                string filename = System.IO.Path.Combine(container.Path, "hiscore.dat");

                // IF THE FILE DOES NOT EXIST PROVIDE A DEFAULT HIGH SCORE ROLL
                if (!System.IO.File.Exists(filename))
                {
                    CurrentHiScore.gamerTag = "";
                    CurrentHiScore.rank = "";
                    CurrentHiScore.score = 0;
                    return;
                }

                // OPEN THE FILE FOR READING
                using System.IO.StreamReader reader = System.IO.File.OpenText(filename);

                // READ EACH VALUE
                CurrentHiScore.gamerTag = reader.ReadLine();
                CurrentHiScore.rank = reader.ReadLine();
                // A missing or non-numeric third line throws here. The catch then resets all three
                // fields, including a tag and rank already read.
                CurrentHiScore.score = Int32.Parse(reader.ReadLine());

                // CLOSE THE FILE
                reader.Close();
            }
            catch { CurrentHiScore.gamerTag = ""; CurrentHiScore.rank = ""; CurrentHiScore.score = 0; }
        }

        /// <summary>
        /// Does nothing without a connected device. Any write error is silently ignored, so the
        /// file may keep its old contents.
        /// </summary>
        public static void SaveHighScore(clsGameBase objGame)
        {
            try
            {
                // IF THE STORAGE DEVICE DOES NOT EXIST EXIT NOW
                if (objGame.StorageDeviceManager.Device == null) return;

                // IF NO STORAGE DEVICE IS CONNECTED EXIT NOW
                if (!objGame.StorageDeviceManager.Device.IsConnected) return;

                // GET THE STORAGE CONTAINER ON THE STORAGE DEVICE
                using StorageContainer container = objGame.StorageDeviceManager.Device.OpenContainer("Nebulon");

                // BUILD THE FULL FILEPATH TO THE HIGH SCORE FILE TO SAVE
                string filename = System.IO.Path.Combine(container.Path, "hiscore.dat");

                // OPEN THE FILE FOR WRITING
                using System.IO.StreamWriter writer = new System.IO.StreamWriter(filename);

                // WRITE THE CONTENTS OF THE HIGH SCORE FILE
                writer.WriteLine(CurrentHiScore.gamerTag);
                writer.WriteLine(CurrentHiScore.rank);
                writer.WriteLine(CurrentHiScore.score.ToString());

                // CLOSE THE FILE
                writer.Close();
            }
            catch { }
        }
    } // CLASS
} // NAMESPACE
