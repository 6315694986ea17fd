/*
 * Menu row for one story, showing its title, description and thumbnail. For a side story not yet
 * unlocked, Initialize shows its condition instead, greys the widgets and removes the click
 * feedback and trigger components. OnClick raises Clicked.
 */
using UnityEngine;

namespace Story
{
    public class StoryMenuItem : MonoBehaviour
    {
        [SerializeField] private UISprite background;
        [SerializeField] private UILabel title;
        [SerializeField] private UILabel description;

        public event System.EventHandler Clicked;


        public Story Story { get; private set; }

        public void Initialize(Story story)
        {
            Story = story;
            title.text = story.title;
            description.text = story.description;
            background.spriteName = story.thumbnail;
            background.Update();

            if (story.isSideStory) {

                if (!IsActive(story)) {
                    description.text = story.condition;

                    foreach (var w in GetComponentsInChildren<UIWidget>()) {
                        // Black widgets stay black and all others turn mid grey.
                        if (w.color != Color.black) {
                            w.color = new Color(0.5f, 0.5f, 0.5f);
                        }
                    }
                    Destroy(GetComponentInChildren<UIButtonScale>());
                    Destroy(GetComponentInChildren<AudioClickPlay>());
                    Destroy(GetComponentInChildren<UIPlaySound>());
                    Destroy(GetComponentInChildren<UIEventTrigger>());
                }
            }
        }

        private bool IsActive(Story sideStory)
        {
            var model = Models.Get<HeroModel>();
            var index = sideStory.sideStoryIndex;

            // Unlocks when level > index × 8 − roundCount; for index 2 and roundCount 1 the
            // threshold is 15, so level 16 unlocks it and 15 does not.
            return model.level > (index * 8) - model.roundCount;
        }

        public void OnClick()
        {
            if (Clicked != null) { Clicked(this, System.EventArgs.Empty); }
        }
    }
}
