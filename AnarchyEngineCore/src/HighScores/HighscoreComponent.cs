using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace AnarchyEngine.Core.HighScores
{
    /// <summary>
    /// The game's high score table, kept in a file in the selected storage device, so the scores
    /// of one run are there in the next.
    /// </summary>
    public class HighscoreComponent : GameComponent
    {
        #region member variables

        /// <summary>
        /// The device that holds the table; set by the game once the player has selected one.
        /// </summary>
        public StorageDevice storage_;

        protected string myGameName;
        protected List<Highscore> myScores = new List<Highscore>();
        protected StorageDevice myLoadedFrom;

        #endregion

        #region methods

        /// <summary>
        /// Fills dest with the scores of all players, best first; unused slots stay null.
        /// </summary>
        public void GetHighscores(Highscore[] dest)
        {
            Fill(dest, Sorted());
        }

        /// <summary>
        /// Fills dest with the scores of the gamer signed in as player, best first; unused slots
        /// stay null.
        /// </summary>
        public void GetHighscores(Highscore[] dest, PlayerIndex player)
        {
            string gamer = GamerTag(player);
            Fill(dest, Sorted().FindAll(delegate(Highscore h) { return h.Gamer == gamer; }));
        }

        /// <summary>
        /// Records a score of the gamer signed in as player, and saves the table to the device.
        /// </summary>
        public void SetNewScore(PlayerIndex player, int score, string message)
        {
            Highscore entry = new Highscore();
            entry.Gamer = GamerTag(player);
            entry.Score = score;
            entry.Message = message;

            Sorted().Add(entry);
            Save();
        }

        private string GamerTag(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            return gamer == null ? "Unknown Player" : gamer.Gamertag;
        }

        private static void Fill(Highscore[] dest, List<Highscore> scores)
        {
            for (int i = 0; i < dest.Length; i++)
                dest[i] = i < scores.Count ? scores[i] : null;
        }

        /// <summary>
        /// The table, best first; read again from the device when another one was selected.
        /// </summary>
        private List<Highscore> Sorted()
        {
            if (storage_ != null && storage_ != myLoadedFrom)
            {
                myLoadedFrom = storage_;
                string filename = FileName();
                if (File.Exists(filename))
                {
                    using (FileStream stream = File.OpenRead(filename))
                        myScores = (List<Highscore>)new XmlSerializer(typeof(List<Highscore>)).Deserialize(stream);
                }
            }

            myScores.Sort(delegate(Highscore a, Highscore b) { return b.Score.CompareTo(a.Score); });
            return myScores;
        }

        private void Save()
        {
            if (storage_ == null)
                return;

            using (FileStream stream = File.Create(FileName()))
                new XmlSerializer(typeof(List<Highscore>)).Serialize(stream, Sorted());
        }

        private string FileName()
        {
            return Path.Combine(storage_.OpenContainer(myGameName).Path, "highscores.xml");
        }

        #endregion

        #region constructors

        /// <summary>
        /// defaults, when given, is the table that the game starts with.
        /// </summary>
        public HighscoreComponent(Microsoft.Xna.Framework.Game game, Highscore[] defaults, string gameName)
            : base(game)
        {
            myGameName = gameName;
            if (defaults != null)
                myScores.AddRange(defaults);
        }

        #endregion
    }
}
