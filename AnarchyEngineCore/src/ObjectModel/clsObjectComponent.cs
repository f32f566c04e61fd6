/*
 * Adds to the base object a settable reference to a game screen, kept out of XML serialisation.
 */
using System;
using AnarchyEngine.Core.GameScreen;
using System.Xml.Serialization;


namespace AnarchyEngine.Core.ObjectModel
{
    [Serializable]
    public abstract class clsObjectComponent : clsObjectBase, iObjectComponent
    {
        [XmlIgnore]
        protected clsGameScreenBase objGameScreen;

        /// <summary>
        /// XmlIgnore stops XmlSerializer from writing the screen along with the object's own data.
        /// </summary>
        [XmlIgnore]
        public clsGameScreenBase GameScreen
        {
            get
            {
                return objGameScreen;
            }
            set
            {
                objGameScreen = value;
            }
        }

        public clsObjectComponent(clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {
        }

        public clsObjectComponent()
            : base()
        {
        }
    }

}
