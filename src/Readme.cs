/*
 * Holds readme data: an icon, a title and subtitle, and sections, each made of a heading, text and
 * link.
 */
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public string titlesub;
    public float iconMaxWidth = 128f;
    public Section[] sections;
    public bool loadedLayout;
    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
