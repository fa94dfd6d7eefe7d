/*
 * Counts launches in player prefs and fetches a JSON descriptor. When the descriptor is enabled,
 * it then downloads the promoted app's icon to a file. Once the icon is saved, both buttons are
 * wired to open the app's store page and the promo image is shown. The popup opens only if Start
 * rolled a show for this launch. Start sets that flag synchronously before the download finishes,
 * so HandleResponse always sees the final value. The static AdShown flag reports whether a promo
 * is in progress or usable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace Velnotia.CrossPromo {
    public class CrossPromoController : MonoBehaviour {
        /// <summary>
        /// Fetched once per Start; a request error stops the whole flow with only a log entry.
        /// </summary>
        public string DescriptorUrl;
        public bool LogOn = true;
        /// <summary>
        /// Set true as soon as the descriptor download begins and reset only on descriptor or icon
        /// failure, so it stays true when the server disables the promo.
        /// </summary>
        public static bool AdShown = false;
        // UI elements
        public GameObject PromoWindow;
        public Button PlayBtn, OkBtn;
        public Image PromoImage, FrameImage, NewTextImage, PlayBtnText;
        public GameObject PlayBtnGameObject;
        // JSON keys
        private const string KEY_ENABLED = "IsEnabled", KEY_IOS = "-iOS", KEY_ANDROID = "-Android";
        private const string KEY_APP_PREFIX = "App", KEY_APP_TITLE = "AppTitle";
		private const string KEY_IMAGE_URL = "IconUrl", KEY_ID = "Id";
		private const string KEY_FRAME_COLOR = "FrameColor", KEY_NEW_TEXT_COLOR = "NewTextColor";
        private const string KEY_PLAY_BTN_COLOR = "PlayBtnColor", KEY_TEXT_BTN_COLOR = "PlayBtnTextColor";
        /// <summary>
        /// Decided in Start and read later in HandleResponse, after the icon download completes.
        /// </summary>
        public bool showPopupNow = false;
        /// <summary>
        /// Set by showPopup, so the automatic path opens the window at most once per controller
        /// instance.
        /// </summary>
        public bool showPopupAlreadyOpened = false;

        private class AppItem {
			public string AppTitle { get; set; }
            public string IconUrl { get; set; }
            public string Id { get; set; }
            public void Print () {
                Debug.Log ("Title: " + AppTitle + ", icon url: " + IconUrl + ", id: " + Id);
            }
        }
        private class CrossPromoDescriptor {
            public bool IsEnabled { get; set; }
            public Color FrameColor { get; set; }
            public Color NewTextColor { get; set; }
            public Color PlayBtnColor { get; set; }
            public Color PlayBtnTextColor { get; set; }
            public AppItem App { get; set; }
        }

        void Start () {
            // A missing key reads as 0, so the first launch stores 1.
            PlayerPrefs.SetInt ("ShowMoreGames", PlayerPrefs.GetInt ("ShowMoreGames") + 1);
            // Alpha 0 keeps the image invisible until HandleResponse assigns the downloaded
            // sprite.
            this.PromoImage.GetComponent<Image> ().color = new Color (255, 255, 255, 0);
            StartCoroutine (this.DownloadJsonDescriptor ());
            // The counter is already incremented, so the sixth launch stores 6 and qualifies.
            // After any button click the clicked flag is 1, and the popup is never rolled again.
            // Otherwise each qualifying launch has about a one-in-five chance.
            if (PlayerPrefs.GetInt ("ShowMoreGames") > 5 && PlayerPrefs.GetInt ("ShowMoreGamesBtnClicked") <= 0 && Random.value < 0.2) {
                showPopupNow = true;
            }
        }
        private IEnumerator DownloadJsonDescriptor () {
          AdShown = true;
            var www = new WWW (this.DescriptorUrl);
            yield return www;
            if (www.error != null) {
                AdShown = false;
                Debug.LogError ("CrossPromo: WWW error: " + www.error);
            } else {
                if (this.LogOn) {
                    Debug.Log ("CrossPromo: Descriptor downloaded");
                }
                // Runs parsing and the icon download inside this coroutine, so they happen only
                // after a successful descriptor fetch.
                yield return StartCoroutine (this.HandleResponse (www.text));
            }
        }
        private IEnumerator HandleResponse (string responseJson) {
            var descriptor = this.ParseResponse (responseJson);
            if (descriptor.IsEnabled) {
                var cd = new CoroutineWithData (this, this.downloadImage (descriptor.App.IconUrl));
                // The wrapper re-yields the WWW object, so Unity still waits for the request
                // before this line continues.
                yield return cd.coroutine;
                // The result holds whatever value was yielded last. downloadImage always ends by
                // yielding a bool, which makes this cast valid.
                var success = (bool) cd.result;
                if (!success) {
                    Debug.LogError ("CrossPromo: Failded to load image");
                    AdShown = false;
                } else {
                    // The same handler goes on both buttons, so either one records the click and
                    // opens the store page.
                    var action = this.getBtnAction (descriptor.App.Id);
                    this.PlayBtnGameObject.SetActive (true);
                    this.PlayBtn.onClick.AddListener (action);
                    this.OkBtn.onClick.AddListener (action);
                    this.PromoImage.sprite = Utils.GetPromoSprite ();
                    this.PromoImage.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
                    this.FrameImage.color = descriptor.FrameColor;
                    this.NewTextImage.color = descriptor.NewTextColor;
                    this.PlayBtn.GetComponent<Image> ().color = descriptor.PlayBtnColor;
                    this.PlayBtnText.color = descriptor.PlayBtnTextColor;
                    if (showPopupNow && !showPopupAlreadyOpened && !TutorialController.isTutorial) {
                        this.showPopup ();
                    }
                }
            } else {
                if (this.LogOn) {
                    Debug.Log ("CrossPromo: promo window disabled on server");
                }
            }
            yield return null;
        }
        private CrossPromoDescriptor ParseResponse (string json) {
			// The app entry is always read from the key built with the Android suffix, giving
			// "App-Android".
			string OS = CrossPromoController.KEY_ANDROID;

            var descriptor = new CrossPromoDescriptor ();
            var root = SimpleJSON.JSON.Parse (json);

            descriptor.IsEnabled = root [CrossPromoController.KEY_ENABLED].AsBool;

            var appKey = CrossPromoController.KEY_APP_PREFIX + OS;
            descriptor.App = CrossPromoController.parseItem (root [appKey]);
            descriptor.FrameColor = Utils.HexStrToColor ((string) root [CrossPromoController.KEY_FRAME_COLOR]);
            descriptor.NewTextColor = Utils.HexStrToColor ((string) root [CrossPromoController.KEY_NEW_TEXT_COLOR]);
            descriptor.PlayBtnColor = Utils.HexStrToColor ((string) root [CrossPromoController.KEY_PLAY_BTN_COLOR]);
            descriptor.PlayBtnTextColor = Utils.HexStrToColor ((string) root [CrossPromoController.KEY_TEXT_BTN_COLOR]);
            return descriptor;
        }
        private static AppItem parseItem (SimpleJSON.JSONNode node) {
			var item = new AppItem {
				AppTitle = (string)node[CrossPromoController.KEY_APP_TITLE],
				IconUrl = (string)node[CrossPromoController.KEY_IMAGE_URL],
				Id = (string)node[CrossPromoController.KEY_ID]
			};
            return item;
        }
        private IEnumerator downloadImage (string url) {
            var www = new WWW (url);
            yield return www;
            if (www.error != null) {
                Debug.LogError ("CrossPromo: WWW error: " + www.error);
                yield return false;
            } else {
                // Overwrites any earlier icon at the same path on every successful download.
                File.WriteAllBytes (Utils.GetImagePath (), www.bytes);
                yield return true;
            }
        }
        private UnityEngine.Events.UnityAction getBtnAction (string id) {
            // Setting the clicked flag before opening the URL blocks the popup on all later
            // launches, even if opening fails.
            return delegate {
                var url = "market://details?id=" + id;
                PlayerPrefs.SetInt("ShowMoreGamesBtnClicked", 1);
                Application.OpenURL (url);
            };
        }
        public void showPopup () {
            this.showPopupAlreadyOpened = true;
            this.PromoWindow.SetActive (true);
        }
        private class CoroutineWithData {
            public Coroutine coroutine { get; private set; }
            public object result;
            private IEnumerator target;
            public CoroutineWithData (MonoBehaviour owner, IEnumerator target) {
                this.target = target;
                this.coroutine = owner.StartCoroutine (this.Run ());
            }
            private IEnumerator Run () {
                // Steps the wrapped iterator by hand and keeps each yielded value in result. It
                // also passes that value on to Unity, so nested waits such as a WWW still work.
                while (this.target.MoveNext ()) {
                    this.result = this.target.Current;
                    yield return result;
                }
            }
        }
    }
}
