/*
 * Describes the help content as one asset: an array of main topics, each with sub-entries holding
 * a name, description text, sprite, video clip and integer ID. Both nested classes are
 * Serializable so Unity can edit them inside the asset.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

[CreateAssetMenuAttribute(fileName = "HelpSettings", menuName = "3DOrganon/HelpSettings", order = 1)]
public class HelpSettings_SO : ScriptableObject
{
    public HelperDataMain[] _HelperDataMain;
    [Serializable]
    public class HelperDataMain
    {
        public string Main_Name;
        public HelperSubData[] SubCategories;
    }
    [Serializable]
    public class HelperSubData
    {
        public string Sub_Name;
        public string Sub_Description;
        public Sprite Sub_Image;
        public VideoClip Sub_Video;
        public int UniqueID;
    }
}
