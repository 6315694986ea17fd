/*
 * Plays one story line by line. Play resets the view and starts a coroutine that, for each line,
 * sets the speaker name and text, loads up to four images and switches music. It then runs the
 * line's StoryEffect, waits for its Finished and waits for clicks. After the last line a fade-out
 * runs, and OnFadeOutFinished raises Finished. OnClick and HandleEffectFinished only set flags
 * that the coroutines poll.
 */
using UnityEngine;
using System.Collections;

namespace Story
{
    public class StoryPlayer : MonoBehaviour
    {
        private const string TEXTURE_PATH = "Story/Texture";
        private const string ARUHITO_FILE_NAME = "char_000";
        private const string ARUHITO_CHAR_NAME = "ある人";
        private const string DEBU_CHAR_NAME = "意識の高いデブ";

        [SerializeField] private UITexture background;
        [SerializeField] private UITexture leftChar;
        [SerializeField] private UITexture centerChar;
        [SerializeField] private UITexture rightChar;
        [SerializeField] private UILabel name;
        [SerializeField] private UILabel text;
        [SerializeField] private TweenAlpha fadeOut;
        [SerializeField] private StoryWordManager wordManager;
        [SerializeField] private StoryEffect effect;
        [SerializeField] private bool showWordUnits;
        [SerializeField] private float showWordWaitTime = 0.1f;

        private bool click = false;
        private bool effectFinished = false;

        /// <summary>
        /// Image name last loaded per slot: 0 background, 1 left, 2 center, 3 right; empty means
        /// none.
        /// </summary>
        private string[] imageNames = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };

        public event System.EventHandler Finished;

        void Awake()
        {
            effect.Finished += HandleEffectFinished;
        }

        private void HandleEffectFinished(object sender, System.EventArgs e)
        {
            effectFinished = true;
        }

        public void Play(Story story)
        {
            // Makes the fade overlay transparent, since the previous playback ended by fading it
            // in.
            fadeOut.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
            InitializeTexture();
            // Stops any earlier playback, so a second Play replaces the first instead of running
            // alongside it.
            StopAllCoroutines();
            StartCoroutine(_Play(story));
        }

        private void InitializeTexture()
        {
            background.mainTexture = null;
            leftChar.mainTexture = null;
            centerChar.mainTexture = null;
            rightChar.mainTexture = null;
        }

        private IEnumerator _Play(Story story)
        {
            foreach (var line in story.list) {
                name.text = line.charName;
                wordManager.SetText(line.text, showWordUnits, showWordWaitTime);

                LoadTexture(background, line.bg, line.charName, 0);
                LoadTexture(leftChar, line.left, line.charName, 1);
                LoadTexture(centerChar, line.center, line.charName, 2);
                LoadTexture(rightChar, line.right, line.charName, 3);

                PlayBGM(line.bgm);

                // Cleared before Play because StoryEffect may raise Finished synchronously inside
                // Play.
                effectFinished = false;
                effect.Play(line.effect);
                yield return StartCoroutine(EffectWait());

                // ClickWait clears the flag first, so a click made during the effect does not
                // advance the line.
                yield return StartCoroutine(ClickWait());

                // In word-by-word mode, a click before the text is fully shown reveals all of it,
                // and one more click is needed to advance.
                if (showWordUnits && !wordManager.IsAllVisible) {
                    wordManager.ShowAll();

                    yield return StartCoroutine(ClickWait());
                }
            }

            fadeOut.ResetToBeginning();
            fadeOut.PlayForward();
        }

        private IEnumerator EffectWait()
        {
            while (!effectFinished) { yield return null; }
        }

        private IEnumerator ClickWait()
        {
            click = false;
            while (!click) { yield return null; }
        }

        private void SetScale(UITexture texture, string imageName)
        {
            if (imageName == ARUHITO_FILE_NAME) {
                // Images named ARUHITO_FILE_NAME are drawn at 60% scale; every other image uses
                // unit scale.
                texture.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            } else {
                texture.transform.localScale = Vector3.one;
            }
        }

        private void SetColor(UITexture texture, string charName, int saveIndex)
        {
            // The background slot is never tinted, and an empty slot keeps its color. An
            // ARUHITO_FILE_NAME image is white only when ARUHITO_CHAR_NAME speaks, and any other
            // image is white only when DEBU_CHAR_NAME speaks; otherwise it is greyed to half
            // brightness.
            if (saveIndex != 0 && imageNames[saveIndex] != string.Empty) {
                if (imageNames[saveIndex] == ARUHITO_FILE_NAME) {
                    if (charName == ARUHITO_CHAR_NAME) {
                        texture.color = Color.white;
                    } else {
                        texture.color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
                } else {
                    if (charName == DEBU_CHAR_NAME) {
                        texture.color = Color.white;
                    } else {
                        texture.color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
                }
            }
        }

        private void LoadTexture(UITexture texture, string imageName, string charName, int saveIndex)
        {

            // Null or empty keeps the slot's image from earlier lines, and "delete" clears it. Any
            // other value loads that texture and sizes the widget to it; the tint is updated in
            // every case.
            if (!string.IsNullOrEmpty(imageName)) {
                if (imageName == "delete") {
                    texture.mainTexture = null;
                    texture.Update();

                    imageNames[saveIndex] = string.Empty;
                } else {
                    var path = TEXTURE_PATH + "/" + imageName;
                    texture.mainTexture = (Resources.Load(path) as Texture2D);
                    // A name with no matching resource leaves mainTexture null, and this line
                    // throws.
                    texture.width = texture.mainTexture.width;
                    texture.height = texture.mainTexture.height;
                    texture.Update();

                    SetScale(texture, imageName);

                    imageNames[saveIndex] = imageName;
                }
            }

            SetColor(texture, charName, saveIndex);
        }

        private void PlayBGM(string name)
        {
            // An empty name leaves the music unchanged.
            if (string.IsNullOrEmpty(name)) { return; }

            Audios.PlayBGM(name);
        }

        public void OnClick()
        {
            click = true;
        }

        public void OnFadeOutFinished()
        {
            if (Finished != null) { Finished(this, System.EventArgs.Empty); }
        }
    }
}
