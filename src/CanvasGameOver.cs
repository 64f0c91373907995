/*
 * Runs the end-of-run screen as a chain of timed coroutines. Open fades the screen in. A won
 * adventure then shows an achievements panel; every other run goes straight to the gem tally. The
 * tally spawns one icon per enemy of each encounter, flies a gem from each encounter to the
 * counter, and then credits the total. ClickNextGems moves on to the leader panel, where XP
 * particles fly to each leader, XP is added and levels are granted. While m_gemsAnim or m_XPAnim
 * is set, the buttons shorten m_speedFactor instead of advancing, and GotoMainMenu ends the run
 * and picks the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CanvasGameOver : MonoBehaviour
{
	public TextMeshProUGUI TextGem;

	public Transform EnemiesListParent;

	public GameObject PrefabLittleGem;

	public GameObject PrefabXP;

	public Image ImageGems;

	public GameObject ParentPanelAchievements;

	public GameObject ParentPanelGems;

	public GameObject ParentPanelLeader;

	public Transform ParentGemsXP;

	public GameObject PrefabMobPhysic;

	/// <summary>
	/// Used in parallel with the leader list: slot i shows leader i, so there must be at least as
	/// many slots as leaders.
	/// </summary>
	public List<LeaderXPUpgradeUI> LeadersUI;

	public Button ButtonDoubleGems;

	public Button ButtonDoubleXP;

	public CanvasGroup ImageWin;

	public CanvasGroup ImageLose;

	public ActorViewUIStandAlone ImageWinShine;

	public CanvasGroup GameOverScreen;

	public GameObject Root;

	[Header("NewAnim")]
	[Space(5f)]
	public GameObject MobIconPrefab;

	public Sprite IconMob;

	public Sprite IconBoss;

	public float Space = 15f;

	public float SpaceY = 30f;

	public CanvasGroup ScrollPanel;

	public CanvasGroup GemButtons;

	public CanvasGroup GemVisual;

	public CanvasGroup LeaderButtons;

	/// <summary>
	/// Kept from Open so ShowGemsWon can give the last encounter of a won adventure the boss icon.
	/// </summary>
	private bool m_victory;

	/// <summary>
	/// Running sum of floored encounter gems, reset before each tally and credited to the player
	/// only after every AddGem has finished.
	/// </summary>
	private int m_gemsWonEncounters;

	/// <summary>
	/// Counts live AddGem coroutines; ShowGemsWon polls until it is back to 0.
	/// </summary>
	private int m_animationsRunning;

	/// <summary>
	/// Filled through the out parameter of the achievements panel; it is also the base of the ad
	/// bonus total.
	/// </summary>
	private int m_gemsWonAchievements;

	/// <summary>
	/// Gems already shown before the encounter tally: the achievement gems on the adventure path,
	/// otherwise 0. It grows by the encounter gems once the tally ends.
	/// </summary>
	private int m_gemsWon;

	private bool m_XPAnim;

	private bool m_gemsAnim;

	private float m_gemModifier;

	/// <summary>
	/// One entry per encounter, built by ShowGemsWon and reused by the XP phase and the ad bonus,
	/// so those depend on the tally having run.
	/// </summary>
	private List<EncounterUI> m_encounterUI = new List<EncounterUI>();

	/// <summary>
	/// Multiplies most waits: 1 normally, 0.2 after a tap during an animation, which makes waits
	/// five times shorter. ShowXPWon resets it to 1.
	/// </summary>
	private float m_speedFactor = 1f;

	private List<LeaderInstance> m_leaderInstances;

	private GameEndAchievements m_achievements;

	public static Color32 ColorGoodModifier = Color.green;

	public static Color32 ColorNeutralModifier = Color.white;

	public static Color32 ColorBadModifier => new Color32(240, 100, 20, byte.MaxValue);

	/// <summary>
	/// The object is activated before StartCoroutine because Unity cannot start a coroutine on an
	/// inactive object. The screen starts at alpha 0 so OpenEnumerator can fade it in.
	/// </summary>
	internal void Open(bool victory)
	{
		m_victory = victory;
		PlayerGameplay.Instance.ShowIntro = false;
		TutorialManager.GameOver = true;
		TutorialManager.HideTutoMessage();
		SaveManager.Instance.DeleteRun();
		base.gameObject.SetActive(value: true);
		AddDebugEncounter();
		TextGem.text = "+ 0";
		if (victory)
		{
			ImageLose.gameObject.SetActive(value: false);
		}
		else
		{
			ImageWin.gameObject.SetActive(value: false);
		}
		GameOverScreen.alpha = 0f;
		StartCoroutine(OpenEnumerator(victory));
	}

	private IEnumerator OpenEnumerator(bool victory)
	{
		// WaitForSeconds uses scaled time, so a paused or slowed game would stall or stretch every
		// wait below.
		Time.timeScale = 1f;
		LeanTween.alphaCanvas(GameOverScreen, 1f, 0.4f);
		// This path stops after the achievements panel; the gem tally starts later from
		// ClickAchievements.
		if (AdventureManager.Instance.CurrentAdventure != null && victory)
		{
			ImageWin.alpha = 0f;
			yield return new WaitForSeconds(0.5f);
			yield return VictoryAnim();
			ShowAchievements();
			yield break;
		}
		if (victory)
		{
			ImageWin.alpha = 0f;
			yield return new WaitForSeconds(0.5f);
			yield return VictoryAnim();
		}
		else
		{
			SoundsManager.PlayMusic("event:/MUSIC/MUS_KingCrusher_GameOver_01");
		}
		yield return new WaitForSeconds(1.5f);
		ParentPanelGems.SetActive(value: true);
		LeanTween.alphaCanvas(GemButtons, 1f, 0.3f).setDelay(0.3f);
		GemButtons.interactable = true;
		StartCoroutine(ShowGemsWon());
		ImageWin.gameObject.SetActive(value: false);
		ImageLose.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Drops the win image 5 units, then fades and slides it back up over 0.2 s, plays the shine
	/// action and holds for 1 s, about 1.2 s in all.
	/// </summary>
	private IEnumerator VictoryAnim()
	{
		SoundsManager.PlaySound("event:/SFX/UI/SFX_UI_Battle_LevelEnd_Victory_01");
		float posY = ImageWin.transform.localPosition.y;
		ImageWin.transform.SetLocalY(posY - 5f);
		LeanTween.alphaCanvas(ImageWin, 1f, 0.2f);
		LeanTween.moveLocalY(ImageWin.gameObject, posY, 0.2f);
		yield return new WaitForSeconds(0.2f);
		ImageWinShine.PlayAction("Shine");
		yield return new WaitForSeconds(1f);
	}

	private void ShowAchievements()
	{
		m_achievements = ParentPanelAchievements.GetComponent<GameEndAchievements>();
		ParentPanelAchievements.SetActive(value: true);
		m_achievements.Initialize(out m_gemsWonAchievements);
		// Seeds the gem counter, so the tally later shows achievement gems plus encounter gems.
		m_gemsWon = m_gemsWonAchievements;
	}

	private IEnumerator ShowGemsWon()
	{
		TextGem.text = "+ " + m_gemsWon;
		LeanTween.alphaCanvas(ScrollPanel, 1f, 0.3f).setEaseOutSine();
		// With no encounters there is nothing to double, so the ad button is dimmed and disabled.
		if (PlayerGameplay.Instance.Encounters.Count == 0)
		{
			GraphicsTool.DarkenUI(ButtonDoubleGems.gameObject);
			ButtonDoubleGems.interactable = false;
		}
		m_gemsAnim = true;
		bool isAdventure = AdventureManager.Instance.CurrentAdventure != null;
		yield return new WaitForSeconds(0.5f * m_speedFactor);
		// The delay between icons starts at 0.15 s and drops by 0.005 s per icon while it is above
		// 0.02 s. It reaches about 0.02 s after 26 icons, and m_speedFactor scales every step.
		float timer = 0.15f;
		int encounterCount = 0;
		foreach (Encounter encounter in PlayerGameplay.Instance.Encounters)
		{
			EncounterUI encounterUI = new EncounterUI();
			encounterUI.Encounter = encounter;
			m_encounterUI.Add(encounterUI);
			EnemyType[] enemies = encounter.Enemies;
			foreach (EnemyType enemy in enemies)
			{
				GameObject iconMob = UnityEngine.Object.Instantiate(MobIconPrefab, EnemiesListParent, worldPositionStays: false);
				Image iconImage = iconMob.GetComponentInChildren<Image>();
				encounterUI.Images.Add(iconImage);
				if (isAdventure)
				{
					// Adventure icons ignore the enemy type. Only the enemies of the last
					// encounter of a won run get the boss icon; with 3 encounters that is
					// encounterCount 2, since 2 == 3 - 1.
					if (m_victory && encounterCount == PlayerGameplay.Instance.Encounters.Count - 1)
					{
						iconImage.sprite = IconBoss;
					}
					else
					{
						iconImage.sprite = IconMob;
					}
				}
				else if (IsBossType(enemy))
				{
					iconImage.sprite = IconBoss;
				}
				else
				{
					iconImage.sprite = IconMob;
				}
				iconImage.SetNativeSize();
				iconMob.transform.SetParent(EnemiesListParent, worldPositionStays: false);
				iconMob.transform.localScale = Vector3.one * 0.5f;
				// A zero-length tween snaps the icon invisible, then it fades in over 0.05 s while
				// growing from half size.
				LeanTween.alpha(iconMob, 0f, 0f);
				LeanTween.alpha(iconMob, 1f, 0.05f);
				LeanTween.scale(iconMob, Vector3.one, 0.05f).setEaseInBounce();
				yield return new WaitForSeconds(timer * m_speedFactor);
				if (timer > 0.02f)
				{
					timer -= 0.005f;
				}
			}
			encounterCount++;
		}
		m_gemsWonEncounters = 0;
		// Computed once before the AddGem coroutines, so every encounter uses the same multiplier,
		// and DoubleGemsVideoSuccess reuses it.
		m_gemModifier = ApplyRunEffectModifier();
		foreach (EncounterUI encounterUI in m_encounterUI)
		{
			StartCoroutine(AddGem(encounterUI));
			yield return new WaitForSeconds(0.1f * m_speedFactor);
		}
		// The AddGem coroutines run alongside this one. Without this wait a partial sum would be
		// credited.
		while (m_animationsRunning > 0)
		{
			yield return new WaitForEndOfFrame();
		}
		m_gemsAnim = false;
		PlayerGameplay.Instance.AddGems(m_gemsWonEncounters);
		m_gemsWon += m_gemsWonEncounters;
	}

	private bool IsBossType(EnemyType enemy)
	{
		switch (enemy)
		{
		case EnemyType.BossToad:
		case EnemyType.BossSnowQueen:
		case EnemyType.BossWorm:
		case EnemyType.BossCemetery:
		case EnemyType.BossDragon:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Turns the body static after the delay, which stops it moving under physics.
	/// </summary>
	private IEnumerator SetToStatic(Rigidbody2D rb, float delay)
	{
		yield return new WaitForSeconds(delay);
		rb.bodyType = RigidbodyType2D.Static;
	}

	/// <summary>
	/// Returns 1, no change, when no run effect is active or RunEffectManager is absent.
	/// </summary>
	private float ApplyRunEffectModifier()
	{
		if (MainGameplay.Instance.CurrentRunEffectType.Count != 0 && RunEffectManager.Instance != null)
		{
			return CalculateRunEffectModifier(MainGameplay.Instance.CurrentRunEffectType);
		}
		return 1f;
	}

	public static float CalculateRunEffectModifier(List<RunEffectDescriptionUI> listRunEffect)
	{
		List<float> modifiers = new List<float>();
		foreach (RunEffectDescriptionUI item in listRunEffect)
		{
			modifiers.Add(item.Description.GemModifier);
		}
		return CalculateRunEffectModifier(modifiers);
	}

	/// <summary>
	/// Each int is cast to RunEffectType, and ids with no description are skipped.
	/// </summary>
	public static float CalculateRunEffectModifier(List<int> listIdEnumRunEffect)
	{
		List<float> modifiers = new List<float>();
		foreach (int item in listIdEnumRunEffect)
		{
			RunEffectDescription runEffectDescription = RunEffectManager.Instance.GetRunEffectDescription((RunEffectType)item);
			if (runEffectDescription != null)
			{
				modifiers.Add(runEffectDescription.GemModifier);
			}
		}
		return CalculateRunEffectModifier(modifiers);
	}

	/// <summary>
	/// Modifiers of at least 1 are summed as their excess over 1, and those below 1 multiply the
	/// result afterwards. For example, 1.5, 1.2 and 0.5 give 1 + 0.5 + 0.2 = 1.7, then 1.7 × 0.5 =
	/// 0.85.
	/// </summary>
	public static float CalculateRunEffectModifier(List<float> listModifiers)
	{
		float modifier = 1f;
		List<float> penalties = new List<float>();
		foreach (float listModifier in listModifiers)
		{
			if (listModifier >= 1f)
			{
				modifier += listModifier - 1f;
			}
			else
			{
				penalties.Add(listModifier);
			}
		}
		// Modifiers of exactly 1 add nothing, so modifier can only be 0 through float error or very
		// unusual inputs. It is reset to 1 so the penalties still apply.
		if (modifier == 0f)
		{
			modifier = 1f;
		}
		foreach (float penalty in penalties)
		{
			modifier *= penalty;
		}
		return modifier;
	}

	/// <summary>
	/// The counter goes up on entry and down at the end, so ShowGemsWon can wait for all of them.
	/// The gem starts at Images[0], so the encounter needs at least one enemy.
	/// </summary>
	private IEnumerator AddGem(EncounterUI encounterUI)
	{
		m_animationsRunning++;
		foreach (Image image in encounterUI.Images)
		{
			LeanTween.scale(image.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.1f).setEaseInSine().setLoopPingPong(1);
		}
		GameObject gemGo = UnityEngine.Object.Instantiate(PrefabLittleGem, EnemiesListParent);
		gemGo.GetComponent<Canvas>().sortingOrder = 11;
		gemGo.transform.SetParent(ParentGemsXP, worldPositionStays: false);
		gemGo.transform.position = encounterUI.Images[0].transform.position;
		SoundsManager.PlaySound("event:/SFX/UI/SFX_UI_Gem_own_01");
		LeanTween.move(gemGo, ImageGems.transform.position, 0.3f * m_speedFactor);
		yield return new WaitForSeconds(0.3f * m_speedFactor);
		UnityEngine.Object.Destroy(gemGo);
		// The floor is taken per encounter: 7 gems at 1.7 add floor(11.9) = 11.
		m_gemsWonEncounters += Mathf.FloorToInt(encounterUI.Encounter.GetGemWon() * m_gemModifier);
		// Shows the earlier total plus the encounter sum so far.
		TextGem.text = "+ " + (m_gemsWonEncounters + m_gemsWon);
		m_animationsRunning--;
	}

	/// <summary>
	/// Fades out both result images, then sets the gem image and text to zero scale so they can pop
	/// in. The achievements hide animation receives TextGemAnim as a callback to pop the text.
	/// Afterwards the gem image pops, the buttons fade in and the tally starts.
	/// </summary>
	private IEnumerator TransitionAchievementGems()
	{
		LeanTween.alphaCanvas(ImageWin, 0f, 0.3f).setEaseInSine().setOnComplete(delegate
		{
			ImageWin.gameObject.SetActive(value: false);
		});
		LeanTween.alphaCanvas(ImageLose, 0f, 0.3f).setEaseInSine().setOnComplete(delegate
		{
			ImageLose.gameObject.SetActive(value: false);
		});
		ParentPanelGems.SetActive(value: true);
		GemButtons.alpha = 0f;
		GemButtons.interactable = false;
		ImageGems.transform.localScale = Vector3.zero;
		TextGem.transform.localScale = Vector3.zero;
		yield return m_achievements.AchievementHideAnim(TextGemAnim);
		LeanTween.scale(ImageGems.gameObject, Vector3.one, 0.2f).setEaseOutBounce();
		yield return new WaitForSeconds(0.2f);
		LeanTween.alphaCanvas(GemButtons, 1f, 0.3f).setDelay(0.3f);
		GemButtons.interactable = true;
		ParentPanelAchievements.SetActive(value: false);
		StartCoroutine(ShowGemsWon());
	}

	private void TextGemAnim()
	{
		LeanTween.scale(TextGem.gameObject, Vector3.one, 0.2f).setEaseOutBounce();
	}

	/// <summary>
	/// With no encounters the gem and XP phases have nothing to show, so the run ends at once.
	/// </summary>
	public void ClickAchievements()
	{
		if (PlayerGameplay.Instance.Encounters.Count == 0)
		{
			GotoMainMenu();
		}
		else
		{
			StartCoroutine(TransitionAchievementGems());
		}
	}

	public void ClickNextGems()
	{
		// A tap during the tally only speeds it up; a second tap after it ends advances.
		if (m_gemsAnim)
		{
			m_speedFactor = 0.2f;
			return;
		}
		GemButtons.interactable = false;
		GemButtons.blocksRaycasts = false;
		m_leaderInstances = PlayerGameplay.Instance.Composition.LeaderDatas;
		// Leaves directly when there are no leaders or no encounters, because the XP phase would
		// have nothing to animate.
		if (m_leaderInstances.Count == 0 || PlayerGameplay.Instance.Encounters.Count == 0)
		{
			GotoMainMenu();
		}
		else
		{
			StartCoroutine(TransitionGemLeader());
		}
	}

	/// <summary>
	/// m_XPAnim is raised first so taps speed things up. Every slot is hidden, the bars are filled,
	/// then one slot per leader is shown in order, each waiting for its FallAnim. At tutorial step
	/// 4 the buttons stay locked until the message is read.
	/// </summary>
	private IEnumerator TransitionGemLeader()
	{
		m_XPAnim = true;
		foreach (LeaderXPUpgradeUI leaderXPUpgradeUI in LeadersUI)
		{
			leaderXPUpgradeUI.gameObject.SetActive(value: false);
		}
		UpdateXP();
		LeanTween.alphaCanvas(GemVisual, 0f, 0.2f);
		LeanTween.alphaCanvas(GemButtons, 0f, 0.2f);
		yield return new WaitForSeconds(0.2f);
		ParentPanelGems.SetActive(value: false);
		ParentPanelLeader.SetActive(value: true);
		LeanTween.alphaCanvas(LeaderButtons, 1f, 0.2f);
		yield return new WaitForSeconds(0.2f);
		int index = 0;
		foreach (LeaderInstance leaderInstance in m_leaderInstances)
		{
			LeadersUI[index].gameObject.SetActive(value: true);
			LeadersUI[index].Initialize(leaderInstance);
			yield return LeadersUI[index].FallAnim();
			index++;
		}
		yield return new WaitForSeconds(0.2f);
		m_XPAnim = false;
		if (PlayerGameplay.Instance.TutorialStep == 4)
		{
			LeaderButtons.interactable = false;
			ButtonDoubleXP.interactable = false;
			TutorialManager.ShowTutoMessage(TranslationBase.Instance.GetTranslationFor("ADV_1_TUTO_LEADER_XP_1"), GuardExpression.Pointing);
			yield return TutorialManager.WaitEndOfMessage();
		}
		yield return ShowXPWon();
	}

	public void ClickNextLeader()
	{
		if (m_XPAnim)
		{
			m_speedFactor = 0.2f;
			return;
		}
		// Global progress is saved before the scene changes.
		SaveManager.Instance.SaveGlobal();
		GotoMainMenu();
	}

	public void ClickDoubleGems()
	{
		if (m_gemsAnim)
		{
			m_speedFactor = 0.2f;
			return;
		}
		// Disabled before the ad is shown so a second tap cannot request another ad; VideoFail
		// enables it again.
		ButtonDoubleGems.interactable = false;
		GraphicsTool.DarkenUI(ButtonDoubleGems.gameObject);
		MyAdsManager.Instance.SetCallback(OnAdsResult);
		MyAdsManager.Instance.ShowAds(eMyAdsTypes.Reward, "videoeverything");
	}

	private void VideoFail()
	{
		ButtonDoubleGems.interactable = true;
		GraphicsTool.LightenUI(ButtonDoubleGems.gameObject);
		MainMenuScene.ShowConfirmationPanel("AD_NOAD");
	}

	/// <summary>
	/// Recomputes the tally total (achievement gems plus each floored encounter amount) and credits
	/// it once more. The label shows twice that total.
	/// </summary>
	private void DoubleGemsVideoSuccess()
	{
		int gems = m_gemsWonAchievements;
		foreach (EncounterUI encounter in m_encounterUI)
		{
			gems += Mathf.FloorToInt(encounter.Encounter.GetGemWon() * m_gemModifier);
		}
		TextGem.text = "+ " + gems * 2;
		PlayerGameplay.Instance.AddGems(gems);
	}

	/// <summary>
	/// Tutorial step 4 moves on to 5 first, which matters for the scene check below.
	/// </summary>
	private void GotoMainMenu()
	{
		if (PlayerGameplay.Instance.TutorialStep == 4)
		{
			PlayerGameplay.Instance.SetTutorialStep(5);
		}
		bool isNonDailyAdventure = AdventureManager.Instance.CurrentAdventure != null && !AdventureManager.Instance.CurrentAdventure.DailyChallenge;
		PlayerGameplay.Instance.EndOfRun();
		// MainMenu is loaded at tutorial step 1 or below, at step 5, for anything but a non-daily
		// adventure, or when credits are due; otherwise ChooseAdventure. For example, a daily
		// challenge goes to MainMenu.
		if (PlayerGameplay.Instance.TutorialStep <= 1 || PlayerGameplay.Instance.TutorialStep == 5 || !isNonDailyAdventure || PlayerGameplay.Instance.ShowCredits)
		{
			GameTools.LoadScene("MainMenu");
		}
		else
		{
			GameTools.LoadScene("ChooseAdventure");
		}
	}

	/// <summary>
	/// Waits for any running XP sequence, then claims the flag and resets the speed. Each run adds
	/// every encounter's XP once, and AddXp coroutines are started 0.3 s apart.
	/// </summary>
	private IEnumerator ShowXPWon()
	{
		while (m_XPAnim)
		{
			yield return new WaitForSeconds(0.1f);
		}
		m_XPAnim = true;
		m_speedFactor = 1f;
		yield return new WaitForSeconds(0.5f);
		foreach (EncounterUI encounter in m_encounterUI)
		{
			StartCoroutine(AddXp(encounter));
			yield return new WaitForSeconds(0.3f * m_speedFactor);
		}
		// At tutorial step 4 the first leader is topped up to its next threshold, so
		// GiveLeaderLevel levels it.
		if (PlayerGameplay.Instance.TutorialStep == 4)
		{
			TutorialManager.ShowTutoMessage(TranslationBase.Instance.GetTranslationFor("ADV_1_TUTO_LEADER_XP_2"), GuardExpression.OhNo);
			yield return TutorialManager.WaitEndOfMessage();
			yield return StartCoroutine(AddXpTuto());
		}
		GiveLeaderLevel();
		if (PlayerGameplay.Instance.TutorialStep == 4)
		{
			TutorialManager.ShowTutoMessage(TranslationBase.Instance.GetTranslationFor("ADV_1_TUTO_LEADER_XP_4"), GuardExpression.Pointing);
			yield return TutorialManager.WaitEndOfMessage();
			LeaderButtons.interactable = true;
		}
		m_XPAnim = false;
	}

	/// <summary>
	/// Grants at most one level per leader per call. Leaders whose level is past the XP table, or
	/// at 5, are skipped. Attack and life are read before and after the level-up and shown as old
	/// plus gain, so attack going from 10 to 13 shows "10 + 3".
	/// </summary>
	private void GiveLeaderLevel()
	{
		int index = 0;
		foreach (LeaderInstance leader in m_leaderInstances)
		{
			if (leader.Level >= LeaderInformations.Instance.XpLeaderPerLevel.Length)
			{
				index++;
				continue;
			}
			int nextLevelXP = LeaderInformations.Instance.XpLeaderPerLevel[leader.Level];
			if (leader.XP >= nextLevelXP && leader.Level < 5)
			{
				int oldAttack = (int)leader.Attack;
				int oldLife = (int)leader.LifeMax;
				new LeadersGenerator().GiveLevelLeader(leader);
				int attackGain = (int)leader.Attack - oldAttack;
				int lifeGain = (int)leader.LifeMax - oldLife;
				if (index < LeadersUI.Count)
				{
					TranslationBase.SetTextAlreadyTranslated(LeadersUI[index].TextLevel, leader.Level.ToString());
					TranslationBase.SetTextAlreadyTranslated(LeadersUI[index].TextLife, oldLife + " + " + lifeGain);
					TranslationBase.SetTextAlreadyTranslated(LeadersUI[index].TextAttack, oldAttack + " + " + attackGain);
				}
				UpdateXP();
				LeadersUI[index].LevelUpVisual();
			}
			index++;
		}
	}

	/// <summary>
	/// Flies a single particle from the guard image to the first leader's bar, then sets that
	/// leader's XP exactly to the threshold of its next level.
	/// </summary>
	private IEnumerator AddXpTuto()
	{
		CanvasTutoMessage uiMessage = TutorialManager.ShowTutoMessage(TranslationBase.Instance.GetTranslationFor("ADV_1_TUTO_LEADER_XP_3"), GuardExpression.Happy);
		yield return new WaitForSeconds(2f);
		List<GameObject> xpParticles = new List<GameObject>();
		GameObject gemGo = UnityEngine.Object.Instantiate(PrefabXP, EnemiesListParent);
		xpParticles.Add(gemGo);
		gemGo.transform.SetParent(ParentGemsXP, worldPositionStays: false);
		gemGo.transform.position = uiMessage.GuardImage.transform.position;
		LeanTween.move(gemGo, LeadersUI[0].ImageXP.transform.position, 0.3f * m_speedFactor).setEaseInOutSine();
		yield return new WaitForSeconds(0.3f * m_speedFactor);
		LeaderInstance leaderInstance = m_leaderInstances[0];
		leaderInstance.XP = LeaderInformations.Instance.XpLeaderPerLevel[leaderInstance.Level];
		UpdateXP();
		TranslationBase.SetTextAlreadyTranslated(LeadersUI[0].TextXP, leaderInstance.XP.ToString());
		for (int i = xpParticles.Count - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(xpParticles[i]);
			xpParticles.RemoveAt(i);
		}
	}

	/// <summary>
	/// Spawns one particle per leader at the encounter's first icon and moves it to that leader's
	/// bar. After 0.3 s every leader gains the encounter's XP, the bars and labels update, and the
	/// particles are destroyed.
	/// </summary>
	private IEnumerator AddXp(EncounterUI encounter)
	{
		int index = 0;
		List<GameObject> xpParticles = new List<GameObject>();
		foreach (Image image in encounter.Images)
		{
			LeanTween.scale(image.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.15f).setEaseInOutSine().setLoopPingPong(1);
		}
		foreach (LeaderInstance leader in m_leaderInstances)
		{
			GameObject xpGo = UnityEngine.Object.Instantiate(PrefabXP, EnemiesListParent);
			xpParticles.Add(xpGo);
			xpGo.transform.SetParent(ParentGemsXP, worldPositionStays: false);
			xpGo.transform.position = encounter.Images[0].transform.position;
			LeanTween.move(xpGo, LeadersUI[index].ImageXP.transform.position, 0.3f * m_speedFactor).setEaseInOutSine();
			index++;
		}
		yield return new WaitForSeconds(0.3f * m_speedFactor);
		foreach (LeaderInstance leader in m_leaderInstances)
		{
			leader.XP += encounter.Encounter.GetXPWon();
		}
		UpdateXP();
		index = 0;
		foreach (LeaderInstance leader in m_leaderInstances)
		{
			TranslationBase.SetTextAlreadyTranslated(LeadersUI[index].TextXP, leader.XP.ToString());
			index++;
		}
		for (int i = xpParticles.Count - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(xpParticles[i]);
			xpParticles.RemoveAt(i);
		}
	}

	/// <summary>
	/// There is no m_XPAnim check here; a success starts another ShowXPWon, which waits for the
	/// running one.
	/// </summary>
	public void ClickDoubleXP()
	{
		ButtonDoubleXP.interactable = false;
		GraphicsTool.DarkenUI(ButtonDoubleXP.gameObject);
		MyAdsManager.Instance.SetCallback(OnAdsResultXP);
		MyAdsManager.Instance.ShowAds(eMyAdsTypes.Reward, "videoeverything");
	}

	private void VideoFailXP()
	{
		ButtonDoubleXP.interactable = true;
		GraphicsTool.LightenUI(ButtonDoubleXP.gameObject);
		MainMenuScene.ShowConfirmationPanel("AD_NOAD");
		Debug.Log("fail video");
	}

	/// <summary>
	/// Runs the XP sequence once more, after any running one, which doubles the XP.
	/// </summary>
	private void VideoSuccessXP()
	{
		StartCoroutine(ShowXPWon());
	}

	/// <summary>
	/// The fill is the share of the current level already earned. With table entries 100 at index 1
	/// and 250 at index 2, a level-2 leader with 175 XP gets (175 - 100) / 150 = 0.5. Leaders at
	/// level 5 or above are left untouched.
	/// </summary>
	private void UpdateXP()
	{
		int index = 0;
		foreach (LeaderInstance leader in m_leaderInstances)
		{
			if (leader.Level < 5)
			{
				int nextLevelXP = LeaderInformations.Instance.XpLeaderPerLevel[leader.Level];
				int levelXP = LeaderInformations.Instance.XpLeaderPerLevel[leader.Level - 1];
				int levelRange = nextLevelXP - levelXP;
				if (index < LeadersUI.Count)
				{
					LeadersUI[index].ImageXP.fillAmount = (float)(leader.XP - levelXP) / levelRange;
				}
			}
			index++;
		}
	}

	/// <summary>
	/// Looks up the enemy's actor data, loads its visual and returns that view's base sprite.
	/// </summary>
	private Sprite GetSpriteFromEnemyType(EnemyType type)
	{
		ActorData actorData = EnemyInformations.Instance.EnemiesDic[type];
		return actorData.GetOrLoadVisual().GetComponent<ActorView>().GetBaseSprite();
	}

	private void AddDebugEncounter()
	{
	}

	/// <summary>
	/// Only a Reward result with ret true counts as success; anything else restores the button and
	/// shows the no-ad panel.
	/// </summary>
	private void OnAdsResult(eMyAdsTypes adsTypes, bool ret)
	{
		Debug.Log(">>>>: " + adsTypes + ", " + ret);
		if (adsTypes == eMyAdsTypes.Reward && ret)
		{
			DoubleGemsVideoSuccess();
		}
		else
		{
			VideoFail();
		}
	}

	private void OnAdsResultXP(eMyAdsTypes adsTypes, bool ret)
	{
		Debug.Log(">>>>: " + adsTypes + ", " + ret);
		if (adsTypes == eMyAdsTypes.Reward && ret)
		{
			VideoSuccessXP();
		}
		else
		{
			VideoFailXP();
		}
	}
}

/// <summary>
/// Pairs an encounter with the icons made for its enemies; Images[0] is where its gems and XP
/// particles start.
/// </summary>
internal class EncounterUI
{
	public Encounter Encounter;

	public List<Image> Images = new List<Image>();
}
