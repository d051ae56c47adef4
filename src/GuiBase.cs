/*
 * Acts as a static hub for the NGUI-based interface that the rest of the game calls into without
 * holding an instance. It finds the prefab holder and GUI camera by searching the scene the first
 * time they are needed. It derives one scale factor from the screen size and the 2D UIRoot's
 * manual size, and GUI drawing, UI root sizes and camera-to-UI position conversions all reuse it.
 * It also queues and routes popups, notifies resource listeners, pools floating texts and shows a
 * small progress bar. All of this shares static state, so the cached holder, the scale factor, the
 * popup queue and the text pool outlive any single scene object.
 */
using System;
using System.Collections.Generic;

using Rubberduck;
using RubyLogic;

using UnityEngine;

public class GuiBase : MonoBehaviour {
  internal bool pauseOnNGui = true;

  public delegate void OnLanguageChange();

  public static GuiBase.OnLanguageChange onLanguageChange;

  /// <summary>
  /// The static constructor runs before any static member of this class is first used, so the
  /// language and integration callbacks are in place as soon as anything touches GuiBase.
  /// </summary>
  static GuiBase() {
    LanguageUtils.UpdateLanguageCallback = UpdateLanguage;
    IntegrationCallbacks.ShowPopup = new IntegrationCallbacks.ShowPopupAction(ShowPopup);
  }

  /// <summary>
  /// Gets or sets the GUI camera, used for NGui etc.
  /// Theoretically guiCamera could be very close or even on the same position as MainCamera
  /// </summary>
  /// <value>The GUI camera.</value>
  public static Camera GuiCamera {
    get {
      // Only when no camera has been assigned and a prefab holder can be found does it ask the
      // holder to initialise; it then returns whatever guiCamera holds, which can still be null.
      if (guiCamera == null && GuiPrefabs != null) {
        GuiPrefabs.ManualAwake();
      }
      return guiCamera;
    }
    set {
      guiCamera = value;
    }
  }

  protected internal static UIRoot UIRoot2D {
    get {
      // Null when no prefab holder is found in the scene.
      return GuiPrefabs != null ? GuiPrefabs.uiRoot2D : null;
    }
  }

  internal static bool ShowShortcuts {
    get {
      // A missing key defaults to 1, so shortcuts are shown until the player turns them off; the
      // setter saves at once so the choice survives a crash.
      return PlayerPrefs.GetInt("ShowShortcuts", 1) != 0;
    }
    set {
      PlayerPrefs.SetInt("ShowShortcuts", value ? 1 : 0);
      PlayerPrefs.Save();
    }
  }

  /// <summary>
  /// Example: a width of 1001 gives 500.5, rounded up to 501; ScreenWidthDiv2Float keeps 500.5.
  /// </summary>
  internal static int ScreenWidthDiv2 {
    get {
      // Ceil so the position will be more to right on odd amounts
      return (int) Mathf.Ceil(Screen.width * 1f / 2f);
    }
  }

  internal static int ScreenHeightDiv2 {
    get {
      // Ceil so the position will be more to top on odd amounts
      return (int) Mathf.Ceil(Screen.height * 1f / 2f);
    }
  }

  internal static float ScreenWidthDiv2Float {
    get {
      return Screen.width * 1f / 2f;
    }
  }

  internal static float ScreenHeightDiv2Float {
    get {
      return Screen.height * 1f / 2f;
    }
  }

  public static void UpdateLanguage() {
    GuiPrefabs.UpdateLanguage();
  }

  public static void CheckOrAddUIRoot() {
    // Only the count of active UIRoot components matters; when there are none, the "ui/UIRoot"
    // resource is added with no parent, at scene top level, and renamed "!UIRoot".
    List<UIRoot> rootsNgui = new List<UIRoot>();
    foreach (UIRoot UIRootComp in FindObjectsOfType(typeof(UIRoot))) {
      rootsNgui.Add(UIRootComp);
    }

    if (rootsNgui.Count == 0) {
      Transform transform = NGUITools.AddChild(null, Resources.Load("ui/UIRoot") as GameObject).transform;
      transform.name = "!UIRoot";
    }
  }

  /// <summary>
  /// Gets or sets the GUI prefabs.
  /// </summary>
  /// <value>The GUI prefabs.</value>
  internal static GuiBasePrefabs GuiPrefabs {
    get {
      // Unity's null check is also true for a destroyed holder, which triggers a fresh search.
      // With several holders the last one found wins, because each one overwrites the field. With
      // none the field stays null and the search repeats on every access.
      if (guiPrefabs == null) {
        foreach (GuiBasePrefabs tempPrefabs in FindObjectsOfType(typeof(GuiBasePrefabs))) {
          GuiPrefabs = tempPrefabs;
        }
      }
      return guiPrefabs;
    }
    set {
      guiPrefabs = value;
    }
  }

  void Awake() {
    // Each GuiBase instance recomputes the scale as soon as it wakes, so later GUI drawing and
    // conversions use the current screen size.
    ResizeScreen();
  }

  public static void ResizeScreen() {
    // A registered screen manager takes over resizing; otherwise the factor is computed here.
    if (screenManager != null) {
      screenManager.ResizeScreen();
    } else {
      UpdateResizeKoef();
    }
  }

  internal static void UpdateResizeKoef() {
    // The minimal screen size that is supported
    float scrollX = GetMinimalWidth(), scrollY = GetMinimalHeight();
    // Uses the smaller ratio so the whole minimal area fits the screen. Example: 1920x1080 against
    // 960x640 gives 2.0 and 1.6875, so the factor is 1.6875. This needs UIRoot2D to be available.
    float min = Math.Min(Screen.width / scrollX, Screen.height / scrollY);
    resizeKoef = min;
  }

  internal static float GetResizeKoef() {
    // Recomputes before returning, so callers get a value for the current screen size rather than
    // the cached one.
    UpdateResizeKoef();
    return resizeKoef;
  }

  /// <summary>
  /// Actions wait in order. A new one runs at once only when it is the only entry and no in-game
  /// popup is open; otherwise it waits for RunPopupQueue. A null action is not queued, but it can
  /// still start a single waiting entry.
  /// </summary>
  public static void AddPopupQueue(Action showPopupAction) {
    if (showPopupAction != null) {
      PopupQueue.Add(showPopupAction);
    }
    if (PopupQueue != null && PopupQueue.Count == 1 && !IngamePopup.PopupsShown()) {
      RunPopupQueue();
    }
  }

  public static void RunPopupQueue() {
    if (PopupQueue != null && PopupQueue.Count > 0) {
      // The action runs before it is removed, so the queue is not empty during the call. An
      // AddPopupQueue made from inside it therefore sees at least two entries and waits instead of
      // opening a second popup at once.
      PopupQueue[0]();
      PopupQueue.RemoveAt(0);
    }
  }

  public static void SetGuiMatrix() {
    // Scales immediate-mode GUI equally on x and y by the current factor, with no offset.
    GUI.matrix = Matrix4x4.TRS(Vector3.zero, //translation
                   Quaternion.identity,  //rotation
                   new Vector3(resizeKoef, resizeKoef, 1f) //scaling
                   );
  }

  public static void TakeScreenshot() {
    guiPrefabs.TakeScreenshot();
  }

  /// <summary>
  /// With no progress the menu loads. Unlocked campaigns go to the difficulty selector. Campaigns
  /// whose requirements are not met get an unlock popup, or a plain confirm if none exists. Fully
  /// locked campaigns get a confirm offering another campaign. afterShowPopup runs only when
  /// popupShown ends up true.
  /// </summary>
  public static void ShowDifficultySelectorOrLoadLevel(LevelConfig currentLevelConfig, Action afterShowPopup = null, Action quitAction = null) {
    bool popupShown = false;
    // A null config leaves Campaign.None as the campaign that is checked.
    Campaign selectedCampaign = Campaign.None;
    if (currentLevelConfig != null) {
      selectedCampaign = currentLevelConfig.Campaign;
    }

    if (The.progress == null) {
      // This is most popably home campaign. Just load the menu
      ScenesLogic.LoadMenu();
    } else {
      var campaignUnlockState = ProgressLogic.GetCampaignUnlockState(selectedCampaign);
      if (campaignUnlockState == UnlockState.Unlocked) {
        if (global::DifficultySelectorPopup.ShowPopup(currentLevelConfig, quitAction)) {
          popupShown = true;
        }
      } else if (campaignUnlockState == UnlockState.RequirementsNotMet) {
        string unlockInfo = String.Empty;
        var maxCampaignProgress = ProgressLogic.GetCampaignProgress(selectedCampaign);
        if (maxCampaignProgress != null) {
          unlockInfo = "Max level index: " + maxCampaignProgress.maxUnlockedLevelIndex;
        } else {
          unlockInfo = "No progress for campaign";
        }
        if (CampaignUnlockPopup.PopupExists()) {
          Debug.Log("Show campaign locked popup for:" + currentLevelConfig);
          // After the unlock popup closes, the state is checked again; if the campaign is now
          // unlocked the method re-enters without afterShowPopup or quitAction.
          CampaignUnlockPopup.ShowPopup(selectedCampaign, () => {
            if (ProgressLogic.IsCampaignUnlocked(selectedCampaign)) {
              ShowDifficultySelectorOrLoadLevel(currentLevelConfig);
            }
          }, false);
          popupShown = true;
        } else {
          ConfirmPopup.ShowPopup("Campaign " + selectedCampaign + " is locked: " + unlockInfo, null);
          popupShown = true;
        }
      } else if (campaignUnlockState == UnlockState.Locked) {
        string unlockInfo = String.Empty;
        var maxCampaignProgress = ProgressLogic.GetCampaignProgress(selectedCampaign);
        if (maxCampaignProgress != null) {
          unlockInfo = "Max level index: " + maxCampaignProgress.maxUnlockedLevelIndex;
        } else {
          unlockInfo = "No progress for campaign";
        }
        // popupShown stays false on this branch, so afterShowPopup is not called even though a
        // popup opens.
        ConfirmPopup.ShowPopup("Campaign " + selectedCampaign + " is locked: " + unlockInfo, "Play other campaign", ScenesLogic.LoadNextUnlockedLevel, null);
      } else {
        Debug.LogError("Could not process campaign unlock state: " + campaignUnlockState);
      }
    }
    if (popupShown && afterShowPopup != null) {
      afterShowPopup();
    }
  }

  public static void ShowLifeAndVipPopup(Action onClose = null) {
    // Checks run in order: premium owners see "already VIP", players below max lives get a life
    // offer, and full-life players get the VIP offer.
    if (Wealth.IsPremiumAccount()) {
      SmallItemPopup.ShowPopup("premiumaccount-icon", Localization.Get("AlreadyVip"), onClose);
    } else if (Wealth.Get(WealthType.LIVES) < RubySetup.MaxLives) {
      if (GlobalSetup.IsVipEnabled() && LifeAndPremiumPopup.PopupExists()) {
        LifeAndPremiumPopup.ShowPopup(onClose);
      } else {
        LifePopup.ShowPopup(onClose);
      }
    } else {
      VipPopup.ShowPopup(onClose);
    }
  }

  public static void AddResourceListener(IResourcesListener resourcesListener) {
    ResourceListeners.Add(resourcesListener);
  }

  public static void RemoveResourceListener(IResourcesListener resourcesListener) {
    ResourceListeners.Remove(resourcesListener);
  }

  public static void UpdateResourceListeners(ResourceType resourceType, String comment) {
    // Iterating a copy lets listeners add or remove themselves inside UpdateResources without
    // breaking the enumeration.
    List<IResourcesListener> clonedListeners = new List<IResourcesListener>(ResourceListeners);
    int i = 0;
    foreach (IResourcesListener resourcesListener in clonedListeners) {
      if (resourcesListener.GetResourceType() == resourceType) {
        resourcesListener.UpdateResources();
        i++;
      }
    }
  }

  public static void UpdateAllResourceListeners() {
    List<IResourcesListener> clonedListeners = new List<IResourcesListener>(ResourceListeners);
    foreach (IResourcesListener resourcesListener in clonedListeners) {
      resourcesListener.UpdateResources();
    }
  }

  public static TextAnimation SpawnBigText(string text, Action onFinishAction = null) {
    // Only one big text can exist at a time. A call while one is playing returns null, and the
    // flag is cleared in onFinished before the caller's action runs.
    if (!bitTextSpawned) {
      bitTextSpawned = true;
      GameObject textObject = NGUITools.AddChild(GetPopupParent(), guiPrefabs.floatingTextRedPrefab.gameObject);
      TextAnimation result = textObject.GetComponent<TextAnimation>();
      // Local zero puts the text at the centre of the popup parent.
      result.transform.localPosition = Vector3.zero;
      result.StartAnimation(true);
      result.animDuration = 1f;
      result.SetText(text, true);
      result.onFinished = () => {
        bitTextSpawned = false;
        if (onFinishAction != null) {
          onFinishAction();
        }
      };
      return result;
    }
    return null;
  }

  public static TextAnimation SpawnColoredText(Vector3 spawnPosition, int resources, int color, int multiplier = 1) {
    TextAnimation textAnimation = GetFloatingText();
    textAnimation.SetPosition(spawnPosition);
    textAnimation.SetColor(color);
    textAnimation.StartAnimation(false);
    // A multiplier above 1 appends an NGUI colour-tagged suffix: 50 with multiplier 3 shows "50
    // [ffffffaa]x3[-]".
    if (multiplier <= 1) {
      textAnimation.SetText(resources.ToString(), true);
    } else {
      textAnimation.SetText(resources + " [ffffffaa]x" + multiplier + "[-]", true);
    }
    return textAnimation;
  }

  static TextAnimation GetFloatingText() {
    // Up to 24 texts are created. After that the least recently handed-out one is reused.
    int maxInSinglePool = 24;
    if (floatingTextList.Count < maxInSinglePool) {
      GameObject gameObject = NGUITools.AddChild(GetPopupParent(), guiPrefabs.floatingTextPrefab.gameObject);
      TextAnimation result = gameObject.GetComponent<TextAnimation>();
      floatingTextList.Add(result);
      return result;
    }
    // Example: the 25th request takes entry 0, moves it to the end and resets it, so the list
    // stays ordered from oldest to newest use.
    TextAnimation oldestObject = floatingTextList[0];
    floatingTextList.Remove(oldestObject);
    floatingTextList.Add(oldestObject);
    oldestObject.Reset();
    return oldestObject;
  }

  internal static DifficultySelectorPopup DifficultySelectorPopup;

  internal static BuyScreenNew paymentWindow;

  public static List<IResourcesListener> ResourceListeners = new List<IResourcesListener>();

  private static bool bitTextSpawned = false;

  private static List<TextAnimation> floatingTextList = new List<TextAnimation>();

  public static void ShowReplayThisLevelPopup(
        CampaignLevelIndex campaignLevelIndex, LevelConfig thisLevel = null, Action afterShowPopup = null, Action quitAction = null) {
    // A null index logs and returns without showing anything, so afterShowPopup is not called.
    if (campaignLevelIndex == null) {
      Debug.Log("campaignLevelIndex is null");
      return;
    }
    if (thisLevel == null) {
      // A level that is not passed in is looked up from the campaign config and may still be null.
      thisLevel = CampaignConfig.GetCampaign(campaignLevelIndex.campaign).GetLevelByIndex(campaignLevelIndex.levelIndex, false);
    }
    if (The.progress != null) {
      if (thisLevel != null) {
        ShowDifficultySelectorOrLoadLevel(thisLevel, afterShowPopup, quitAction);
      } else {
        CampaignSelectionScreen.ShowPopup(true, afterShowPopup);
      }
    } else {
      // Using replaying from home campaign. Allow, because the same levels should have different indexes
      if (campaignLevelIndex.levelIndex == 0) {
        // Without progress, ShowDifficultySelectorOrLoadLevel goes straight to
        // ScenesLogic.LoadMenu, so index 0 leads to the menu.
        ShowDifficultySelectorOrLoadLevel(thisLevel, afterShowPopup, quitAction);
      } else {
        CampaignSelectionScreen.ShowPopup(true, afterShowPopup);
      }
    }
  }

  public static bool IsOnGuiElement(Vector3 position) {
    // Any collider hit by a ray from the GUI camera counts, using unlimited distance and the
    // default layer mask.
    Ray ray = GuiCamera.ScreenPointToRay(position);
    RaycastHit hit;
    if (Physics.Raycast(ray, out hit)) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Installed as IntegrationCallbacks.ShowPopup by the static constructor. An unknown kind only
  /// logs, and onClose is not called.
  /// </summary>
  public static void ShowPopup(PopupKind kind, Action onClose = null) {
    switch (kind) {
      case PopupKind.RateGamePopup:
        RateGamePopup.ShowPopup(onClose);
        break;
      case PopupKind.PaymentErrorPopup:
        PaymentErrorPopup.ShowPopup(onClose);
        break;
      case PopupKind.BuyScreenNew:
        BuyScreenNew.ShowPopup(onClose);
        break;
      case PopupKind.VipPopup:
        VipPopup.ShowPopup(onClose);
        break;
      case PopupKind.NoAdsPopup:
        NoAdsPopup.ShowPopup(onClose);
        break;
      default:
        Debug.LogError("Unknown popup " + kind);
        break;
    }
  }

  /// <summary>
  /// Records each gift type already handled. Nothing in this class removes entries, so after one
  /// response of a type later ones of that type are skipped.
  /// </summary>
  internal static List<GiftType> shownGiftPopupsList = new List<GiftType>();
  public static void GiftResponsePopups(GiftResponse giftResponse, List<GiftResponse> currentGifts, Action onClose) {
    if (giftResponse != null) {
      if (!shownGiftPopupsList.Contains(giftResponse.type)) {
        // Only LIFE and GIFT receive onClose; MESSAGE opens a confirm with null, and the other
        // types only log but are still recorded as shown.
        switch (giftResponse.type) {
          case GiftType.LIFE:
            ReceivedGiftPopup.ShowPopup(giftResponse, currentGifts, onClose);
            break;
          case GiftType.GIFT:
            RequestGiftPopup.ShowPopup(giftResponse, currentGifts, onClose);
            break;
          case GiftType.ACCEPT:
            Debug.LogError("Got gift responce: ACCEPT" + giftResponse); // Don't do anything
            break;
          case GiftType.REJECT:
            Debug.LogError("Got gift responce: REJECT" + giftResponse); // Don't do anything
            break;
          case GiftType.UNLOCK:
            Debug.LogError("Got gift responce: UNLOCK" + giftResponse); // Don't do anything
            break;
          case GiftType.MESSAGE:
            Debug.LogError("Got gift responce: MESSAGE");
            Debug.Log(giftResponse);
            ConfirmPopup.ShowPopup(giftResponse.data, null);
            break;
        }
        Debug.Log("Adding to shown gift type id:" + giftResponse.type);
        shownGiftPopupsList.Add(giftResponse.type);
      } else {
        Debug.Log("Not showing gift request of type (Already shown):" + giftResponse.type);
      }
    }
  }

  public static void MessagePopup(FriendInfo friendInfo) {
    Debug.Log("Here will be popup with textarea and send button :)");
  }

  /// <summary>
  /// Screen size in UI root units: 1920 / 1.6875 is about 1137.8.
  /// </summary>
  public static float GetUIRootWidth() {
    return Screen.width / resizeKoef;
  }

  public static float GetUIRootHeight() {
    return Screen.height / resizeKoef;
  }

  public static float ScreenSizeKoef() {
    return (float) Screen.width / (float) Screen.height;
  }

  public static void ResetFloatingTextList() {
    // Starts a new pool; earlier text objects are no longer tracked, so the next 24 requests
    // create new instances.
    floatingTextList = new List<TextAnimation>();
  }

  /// <summary>
  /// Starts at 1 so conversions and GUI scaling are unscaled until the first update.
  /// </summary>
  static float resizeKoef = 1;
  internal static float mainCameraHeight = 1;

  public static ScreenManager screenManager;

  private static List<Action> PopupQueue = new List<Action>();

  static Camera guiCamera;

  static GuiBasePrefabs guiPrefabs;

  internal static string duelFriendUid;
  internal static string duelInvitationFriendUid;

  public static GameObject GetPopupParent() {
    return UIRoot2D != null ? UIRoot2D.gameObject : null;
  }

  public static float GetMinimalWidth() {
    return UIRoot2D.manualWidth;
  }

  public static float GetMinimalHeight() {
    return UIRoot2D.manualHeight;
  }

  /// <summary>
  /// Maps a main-camera world point through viewport space into the GUI camera's world, dropping z
  /// on return; FromUIPositionToWorld goes the other way.
  /// </summary>
  public static Vector2 SetPosition(Vector2 globalPosition) {
    Vector3 position = GuiCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(globalPosition));
    return position;
  }

  public static Vector2 FromUIPositionToWorld(Vector2 uiWorldPosition) {
    return Camera.main.ViewportToWorldPoint(GuiCamera.WorldToViewportPoint(uiWorldPosition));
  }

  /// <summary>
  /// Used for Dialog "bring to" function
  /// </summary>
  /// <returns>The required position.</returns>
  /// <param name="globalPosition">Global position.</param>
  public static Vector2 GetUIPositionFromCameraWorldPosition(Vector2 globalPosition) {
    // Example: viewport x of 0.75 becomes 0.25 from the centre. Dividing by 1.6875 and multiplying
    // by 1920 pixels gives about 284.4, which is a quarter of the UI root width measured from its
    // centre.
    Vector3 position = Camera.main.WorldToViewportPoint(globalPosition) - new Vector3(0.5f, 0.5f);  // center zero
    position /= resizeKoef;
    Vector3 point = GuiCamera.ViewportToScreenPoint(position);
    return point;
  }

  public static Vector3 GetRelativeToRootPosition(Transform transform) {
    // Same centred conversion as above, but for a transform seen by the GUI camera rather than the
    // main camera.
    Vector3 position = GuiCamera.WorldToViewportPoint(transform.position) - new Vector3(0.5f, 0.5f);  // center zero
    position /= resizeKoef;
    Vector3 point = GuiCamera.ViewportToScreenPoint(position);
    return point;
  }

  /// <summary>
  /// Shows the progress.
  /// </summary>
  public static void ShowProgress() {
    // Set full flag so repetitive calls would not have effect
    if (GuiPrefabs != null) {
      // The bar is created once from its prefab under the popup parent and kept on the prefab
      // holder for later calls.
      if (GuiPrefabs.smallProgressBar == null && GuiPrefabs.smallProgressBarPrefab != null) {
        GuiPrefabs.smallProgressBar = NGUITools.AddChild(GetPopupParent(), GuiPrefabs.smallProgressBarPrefab.gameObject).GetComponent<UIProgressBar>();
      }
      if (GuiPrefabs.smallProgressBar != null) {
        // The fade-in happens only when the bar goes from hidden to shown; repeat calls just reset
        // the value to 0.
        if (!GuiPrefabs.smallProgressBarShown) {
          GuiPrefabs.smallProgressBarShown = true;
          NGUITools.SetActive(GuiPrefabs.smallProgressBar.gameObject, true);
          TweenAlpha tween = TweenAlpha.Begin(GuiPrefabs.smallProgressBar.gameObject, 0.3f, 1f);
          // Setting from to 0 and sampling at 0 makes the bar start fully transparent instead of
          // fading from its current alpha.
          tween.from = 0f;
          tween.Sample(0f, false);
        }
        SetProgress(0f);
      }
    }
  }

  /// <summary>
  /// While a bar exists the value is applied only if the bar is shown. If only the prefab exists,
  /// ShowProgress creates the bar and sets it to 0, so the value passed on that call is not
  /// applied.
  /// </summary>
  public static void SetProgress(float progress) {
    if (GuiPrefabs != null && GuiPrefabs.smallProgressBar != null) {
      if (GuiPrefabs.smallProgressBarShown) {
        GuiPrefabs.smallProgressBar.value = progress;
      }
    } else if (GuiPrefabs != null && GuiPrefabs.smallProgressBar == null &&
      GuiPrefabs.smallProgressBarPrefab != null && !GuiPrefabs.smallProgressBarShown) {
      // Late show progress
      Debug.Log("Showing gui progress on value:" + progress);
      ShowProgress();
    }
  }

  public static void HideProgress() {
    // Hides without a fade and keeps the bar for reuse.
    if (GuiPrefabs != null && GuiPrefabs.smallProgressBar != null && GuiPrefabs.smallProgressBarShown) {
      NGUITools.SetActive(GuiPrefabs.smallProgressBar.gameObject, false);
      GuiPrefabs.smallProgressBarShown = false;
    }
  }
  public static void TweenRoundedFly(GameObject flyObject, float time, Transform fromTransform, Vector3 toUIRootPosition, Action action) {
    // The target is in UI root coordinates, while the start comes from the source's main-camera
    // world position converted to the same space.
    TweenRoundedFly tween = global::TweenRoundedFly.Begin(flyObject, time, toUIRootPosition, false);
    Vector2 fromPos = GetUIPositionFromCameraWorldPosition(fromTransform.position);
    tween.from = fromPos;
    // With ignoreTimeScale false the flight follows Time.timeScale, so it stops while the game is
    // paused with timeScale 0.
    tween.ignoreTimeScale = false;
    // EventDelegate.Set replaces earlier finish handlers on this tween, and a null action is
    // allowed.
    EventDelegate.Set(tween.onFinished, () => {
      if (action != null) {
        action();
      }
    });
  }
}
