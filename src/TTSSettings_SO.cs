/*
 * Keeps the word replacements (FromWord becomes ToWord) and a voice speed for speech.
 * DictionaryGlobal also carries XmlRoot so XmlSerializer can map it.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[XmlRoot("Dictionary")]
public class DictionaryGlobal
{
    [SerializeField]
    public string FromWord;

    [SerializeField]
    public string ToWord;
}

[CreateAssetMenu(fileName = "TTSSettings", menuName = "3DOrganon/TTSSettings", order = 1)]

public class TTSSettings_SO : ScriptableObject
{
    public DictionaryGlobal[] DictionaryBase;

    public float VoiceSpeed;
}
