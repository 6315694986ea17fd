/*
 * Reads the story script as JSON from the Resources text asset Story/Text/story. Stories walks the
 * top-level stories array, and each Story copies its fields and lines. Each Line holds one spoken
 * line with its images, effect and music. StoryData only builds a Stories on Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Story;

namespace Story
{
    public class StoryData : MonoBehaviour
    {
        void Start()
        {
            new Stories();
        }
    }

    public class Stories
    {
        public readonly List<Story> list = new List<Story>();

        public Stories()
        {
            var textAsset = (Resources.Load("Story/Text/story") as TextAsset);
            // Every key read by indexing must exist, or KeyNotFoundException is thrown; a value of
            // another JSON type becomes null through the as casts.
            var dict = Json.Deserialize(textAsset.text) as Dictionary<string, object>;
            var stories = dict["stories"] as IList;
            foreach (object story in stories) {
                list.Add(new Story(story as Dictionary<string, object>));
            }
        }
    }

    public class Story
    {
        public readonly string name;
        public readonly string title;
        public readonly string description;
        public readonly string thumbnail;
        public readonly string condition;
        public readonly bool isSideStory;
        public readonly int sideStoryIndex;
        public readonly List<Line> list = new List<Line>();

        public Story(Dictionary<string, object> story)
        {
            if (Debug.isDebugBuild) { Debug.Log(story["name"]); }
            name = story["name"] as string;
            title = story["title"] as string;
            description = story["description"] as string;
            thumbnail = story["thumbnail"] as string;
            condition = story["condition"] as string;

            var lines = story["lines"] as IList;
            foreach (object line in lines) {
                list.Add(new Line(line as Dictionary<string, object>));
            }

            // A name starting with sidestory in any letter case marks a side story, and the rest
            // must be an integer: SideStory3 gives index 3, while a bare sidestory or SideStoryA
            // makes int.Parse throw. Main stories get index 0.
            var lower = name.ToLower();
            isSideStory = lower.StartsWith("sidestory");
            sideStoryIndex = isSideStory ? int.Parse(lower.Replace("sidestory", string.Empty)) : 0;
        }
    }

    public class Line
    {
        public readonly string charName;
        public readonly string text;
        public readonly string bg;
        public readonly string left;
        public readonly string center;
        public readonly string right;
        public readonly string effect;
        public readonly string bgm;

        public Line(Dictionary<string, object> dict)
        {
            charName = dict["charname"] as string;
            // Strips the two-character sequence backslash n instead of turning it into a line
            // break; a null text throws here.
            text = (dict["text"] as string).Replace("\\n", string.Empty);
            bg = dict["bg"] as string;
            left = dict["left"] as string;
            center = dict["center"] as string;
            right = dict["right"] as string;
            effect = dict["effect"] as string;
            bgm = dict["bgm"] as string;
        }
    }
}
