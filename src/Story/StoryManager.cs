/*
 * Story screen state. Start fills the grid with a menu item per unlocked story, and a click hides
 * the menu and banners and plays that story in StoryPlayer. When playback finishes, the view
 * returns to the story list. OnEnter with skip_selection true plays the story for the current
 * level at once and sends the user Home afterwards.
 */
using UnityEngine;
using UnityUtility;
using System.Collections;

namespace Story
{
    public class StoryManager : MonoBehaviour, IState
    {

        [SerializeField] private StateManager state;
        [SerializeField] private StoryPlayer player;
        [SerializeField] private StoryMenuItem itemPrefab;
        [SerializeField] private UIGrid grid;

        private ScreenRoot screenRoot;
        private Stories data;
        private bool skipSelection;

        private int Level
        {
            get { return Models.Get<HeroModel>().level; }
        }

        void Awake()
        {
            data = new Stories();
            player.Finished += HandleFinished;
        }

        void Start()
        {
            screenRoot = GetComponentInParent<ScreenRoot>();

            for (int i=0; i<data.list.Count; i++) {
                var story = data.list[i];

                // A story at list position i is listed when i < Level, so Level 3 lists positions
                // 0 to 2. Side stories are listed at any position but still take up positions in
                // that count.
                if (i < Level || story.isSideStory) {
                    var item = itemPrefab.Instantiate<StoryMenuItem>();
                    item.Initialize(story);
                    item.transform.parent = grid.transform;
                    item.Clicked += HandleClicked;
                    item.transform.Reset();
                }
            }

            grid.Reposition();
        }

        private void HandleClicked(object sender, System.EventArgs e)
        {
            var item = (StoryMenuItem)sender;
            GotoPlayer(item.Story);
        }


        private void HandleFinished(object sender, System.EventArgs e)
        {
            Linker.Get<ScreenMenu>().Show();
            state.ChangeState("StoryHome");

            if (skipSelection) {
                Linker.Get<AdMobBanners>().Show("Common Bottom");
                screenRoot.ChangeScreen("Home");
            } else {
                Linker.Get<AdMobBanners>().Show("Common Bottom");
            }
        }

        private void GotoPlayer(Story story)
        {
            Linker.Get<ScreenMenu>().Hide();
            Linker.Get<ZucksBanners>().Hide();
            Linker.Get<AdMobBanners>().Hide();
            state.ChangeState("StoryPlayer");
            player.Play(story);
        }

        public void OnEnter(Hashtable parameters)
        {
            skipSelection = false;
            // The value must be a bool, or the cast throws.
            if (parameters != null && parameters.Contains("skip_selection")) {
                skipSelection = (bool)parameters["skip_selection"];
            }

            if (skipSelection) {
                // With roundLevels 4, Level 5 gives index 0 and Level 8 gives 3. The index counts
                // positions in the full list, side stories included, and Level must be at least 1
                // for a valid index.
                var index = (Level-1) % Constants.Level.roundLevels;
                GotoPlayer(data.list[index]);
            }
        }

        public void OnExit()
        {
            Linker.Get<ZucksBanners>().Hide();
            Linker.Get<AdMobBanners>().Show("Common Bottom");
        }

        public void ScreenBack()
        {
            // Back is ignored while the player is showing.
            if(player.gameObject.activeInHierarchy) { return; }
            var root = Linker.Get<ScreenRoot>();
            root.ChangeScreen("Home");
        }
    }
}
