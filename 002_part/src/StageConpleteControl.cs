/*
 * Builds the end-of-level card. When the scene starts, Start reads the static EndCard value and
 * fills either the results screen (time, rings, combo and rank) or the failure screen, then saves.
 * On a completed stage, the run's time and rank are compared with per-character, per-level,
 * per-challenge arrays on GameHandler.GHInstance and written back when better. Story or challenge
 * unlocks are then set. All of this happens before SaveSystem.SaveGame, so the save holds the new
 * values. Input is ignored until EnableControls shows the control panel; from then on Update lets
 * the player continue or restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Luminosity.IO;
using TMPro;
using System.Globalization;

/// <summary>
/// Component for the end-card object. It expects a RankHolder and an AudioSource on the same
/// GameObject, because both are fetched with GetComponent (the AudioSource on every button press).
/// </summary>
public class StageConpleteControl : MonoBehaviour
{

	PlayerBhysics player;

	/// <summary>
	/// Chooses which card Start builds. Start reads the static EndCard field, so that field must
	/// hold the wanted outcome before this component's Start runs.
	/// </summary>
	public enum levelEndCard
	{
		StageComplete,
		MissionFailed
	}


	//0 for success card
	//1 for mission failed card
	public static levelEndCard EndCard;

	/// <summary>
	/// Fixed en-US culture used by every number format in this class, so a pattern like "00.000"
	/// always shows a dot as the decimal separator, whatever the machine's locale.
	/// </summary>
	private System.IFormatProvider format = new CultureInfo("en-US");

	[Header("LevelIdentification")]
	public TextMeshProUGUI LevelNameText;
	public TextMeshProUGUI ChallengeNameText;
	/// <summary>
	/// Default title. StageComplete and MissionFailed overwrite it per game mode before it is
	/// copied into ChallengeNameText.
	/// </summary>
	public string ChallengeName = "Time Attack";

	[Header("Timer")]
	float minutes = 0;
	float seconds = 0;
	string minutesS;
	string secondsS;
	/// <summary>
	/// Copied from LevelProgressControl.GameTimer in StageComplete and treated as seconds: the
	/// display divides it by 60 into minutes and keeps the remainder as seconds.
	/// </summary>
	public float EndTime;
	public TextMeshProUGUI TimeCounter;

	[Header("Rings")]
	public TextMeshProUGUI RingCounter;
	/// <summary>
	/// Overwritten in StageComplete from Objects_Interaction.RingAmount before it is displayed.
	/// </summary>
	public int EndRingAmount;


	[Header("Combo")]
	public TextMeshProUGUI ComboCounter;
	/// <summary>
	/// Overwritten in StageComplete from ComboSystem.ComboPoints. It is both displayed and, outside
	/// Time Attack, added to the rank points.
	/// </summary>
	public int ComboAmount;

	/// <summary>
	/// Fetched from this same GameObject in Start. StageComplete writes the 0 to 5 score into its
	/// FinalScore.
	/// </summary>
	RankHolder Ranking;
	/// <summary>
	/// Running sum of combo and time points, which StageComplete converts in place into the 0 to 5
	/// score.
	/// </summary>
	float RankFinalPoints;

	[Header("Records")]
	public TextMeshProUGUI TimeNewRec;
	float CurrentTimeRecord;

	/// <summary>
	/// Hidden on the failed card so no rank is shown.
	/// </summary>
	public GameObject RankObject;


	[Header("Controls")]
	public GameObject ControlHolder;
	public TextMeshProUGUI Continue;
	public TextMeshProUGUI Restart;

	void Start()
	{
		player = FindObjectOfType<PlayerBhysics>();
		// RankHolder must sit on the same GameObject for StageComplete to write FinalScore into
		// it.
		Ranking = GetComponent<RankHolder>();
		// Hidden first so no continue or restart press is taken while the card is still being
		// filled.
		ControlHolder.SetActive(false);

		// Turns an enum name such as Level_Hill_Top_Zone into "Hill Top Zone" by dropping the
		// prefix and replacing underscores with spaces. UnlockLevel uses the same conversion in
		// its notifications.
		if (LevelNameText != null)
			LevelNameText.text = GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ");

		// Only a completed stage records times and ranks and unlocks anything. A failed one only
		// reshapes the card.
		switch (EndCard)
		{
			case levelEndCard.StageComplete:
				StageComplete();
				// Runs after StageComplete, so any unlock notification is sent after
				// NotificationSystem.ClearHint has already run there.
				UnlockLevel();
				break;

			case levelEndCard.MissionFailed:
				MissionFailed();
				break;
			default:
				break;
		}

		// Runs for both outcomes, and only after the record, rank and unlock arrays on GHInstance
		// have been updated. Moving this call earlier would save the old values.
		SaveSystem.SaveGame();
	}

	void Update()
	{
		// All input is ignored until EnableControls activates this panel.
		if (ControlHolder.activeSelf == true)
		{
			// Jump continues: a click sound plays, then GameHandler moves on to the next scene.
			if (InputManager.GetButtonDown("A-Jump", PlayerID.One))
			{
				GetComponent<AudioSource>().Play();
				GameHandler.GHInstance.NextScene();
			}

			// Light-dash restarts: pausing is re-enabled first, then the stage is restarted
			// through the LevelSelect found in the scene.
			if (InputManager.GetButtonDown("Y-LightDash", PlayerID.One))
			{
				PauseController.instance.CanPause = true;
				GetComponent<AudioSource>().Play();
				FindObjectOfType<LevelSelect>().RestartStage();
			}
		}
	}
	/// <summary>
	/// Fills the success card in a fixed order: the title for the game mode, the time display and
	/// record check, the ring and combo counters, then the rank score. That score is both shown
	/// through RankHolder and offered to TryNewRank as a stored best.
	/// </summary>
	void StageComplete()
	{
		// Story shows no challenge title. Time Attack hides the ring and combo counters, matching
		// the combo being left out of its score below. Any other mode is named by number, e.g.
		// ChallengeNo 3 gives "Challenge 03 Complete!".
		switch (GameHandler.CurrentGamemode)
		{
			case GameHandler.GameMode.Story:
				ChallengeNameText.gameObject.SetActive(false);
				break;
			case GameHandler.GameMode.TimeAttack:
				ChallengeName = "Time Attack";
				RingCounter.gameObject.SetActive(false);
				ComboCounter.gameObject.SetActive(false);
				break;
			default:
				ChallengeName = "Challenge " + GameHandler.ChallengeNo.ToString("00", format) + " Complete!";
				break;
		}

		if (ChallengeNameText != null)
			ChallengeNameText.text = ChallengeName;

		// Clears any hint still on screen before the results appear.
		NotificationSystem.ClearHint();

		// Snapshot of the shared level timer, used here only for the on-screen time.
		EndTime = LevelProgressControl.GameTimer;

		// The cast applies to EndTime before the division, so this is integer division. For 125.5
		// seconds, (int)125 / 60 gives 2 minutes, and 125.5 % 60 leaves 5.5 seconds.
		minutes = (int)EndTime / 60;
		seconds = EndTime % 60;

		minutesS = minutes.ToString("00", format);
		// Seconds keep two leading digits and three decimals, so the example above shows as
		// "02:05.500".
		secondsS = seconds.ToString("00.000", format);

		TimeCounter.text = minutesS + ":" + secondsS;

		// Reads the timer again rather than EndTime. TryNewRecord writes into the record arrays
		// itself, and the new-record label appears only when a first or faster time was stored.
		bool newrec = TryNewRecord(LevelProgressControl.GameTimer);
		TimeNewRec.gameObject.SetActive(newrec);
		Debug.Log(newrec + " " + LevelProgressControl.GameTimer);

		EndRingAmount = Objects_Interaction.RingAmount;
		// Padded to three digits, e.g. 7 rings shows "007". Counts of 1000 or more simply print
		// all their digits.
		RingCounter.text = EndRingAmount.ToString("000", format);

		ComboAmount = ComboSystem.ComboPoints;
		ComboCounter.text = ComboAmount.ToString("00", format);

		RankFinalPoints = 0f;

		// Combo points count toward the rank in every mode except Time Attack.
		if (GameHandler.CurrentGamemode != GameHandler.GameMode.TimeAttack)
		{
			RankFinalPoints += ComboAmount;
		}
		Debug.Log("Giving Combo points :" + ComboAmount);

		// Time points from LevelProperties are added in every mode.
		RankFinalPoints += LevelProperties.TimePoints;
		Debug.Log("Giving Time points :" + LevelProperties.TimePoints);

		// Divides by 10, rounds up, divides by 10 again and clamps to 0 to 5, leaving one decimal.
		// For example, 37 points give ceil(3.7) = 4, then 0.4; 237 points give ceil(23.7) = 24,
		// then 2.4. Anything above 490 reaches the cap of 5.
		RankFinalPoints = Mathf.Clamp(Mathf.Ceil(RankFinalPoints / 10) / 10, 0, 5);

		Debug.Log("FinalRank :" + RankFinalPoints);
		Ranking.FinalScore = RankFinalPoints;

		// Only the whole part is offered as the stored rank, e.g. 2.4 becomes 2, which TryNewRank
		// saves as 3.
		TryNewRank(Mathf.FloorToInt(RankFinalPoints));
	}

	/// <summary>
	/// Builds the failure card: a numbered "Failed!" title (or the Time Attack start-post message),
	/// hidden time, ring, combo and rank displays, and a relabelled Restart. Nothing is recorded or
	/// unlocked on this path.
	/// </summary>
	void MissionFailed()
	{
		ChallengeName = "Challenge " + GameHandler.ChallengeNo.ToString("00", format) + " Failed!";

		// In Time Attack, the numbered title built on the line above is replaced entirely by the
		// start-post message.
		if (GameHandler.CurrentGamemode == GameHandler.GameMode.TimeAttack) ChallengeName = "You Skiped the Start post!Try Again!";

		if (ChallengeNameText != null)
			ChallengeNameText.text = ChallengeName;

		TimeCounter.gameObject.SetActive(false);
		RingCounter.gameObject.SetActive(false);
		ComboCounter.gameObject.SetActive(false);

		RankObject.SetActive(false);

		// Restart keeps its Y-LightDash binding in Update; only its label changes.
		Restart.text = "Try Again";
	}

	/// <summary>
	/// Returns the stored best time for the current character, level and challenge index, or 0 for
	/// any character or level not listed. ChallengeNo is used directly as the array index, so it
	/// must lie inside the chosen array.
	/// </summary>
	float GetBestTime()
	{
		switch (GameHandler.PlayerCharacter)
		{
			case GameHandler.Character.Sonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Sonic_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Sonic_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Sonic_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Sonic_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			case GameHandler.Character.Mighty:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Mighty_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Mighty_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Mighty_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Mighty_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			case GameHandler.Character.Shadow:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Shadow_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Shadow_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Shadow_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Shadow_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			case GameHandler.Character.Ray:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Ray_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Ray_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Ray_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Ray_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			case GameHandler.Character.Metal:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Metal_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Metal_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Metal_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Metal_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			case GameHandler.Character.SuperSonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Super_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Super_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Super_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Super_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			case GameHandler.Character.ClassicSonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						return GameHandler.GHInstance.Classic_Ocean_Paradise[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						return GameHandler.GHInstance.Classic_Hill_Top_Zone[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						return GameHandler.GHInstance.Classic_Sunset_Boulevard[GameHandler.ChallengeNo];
					case LevelSelect.LevelName.Level_Hidden_Base:
						return GameHandler.GHInstance.Classic_Hidden_Base[GameHandler.ChallengeNo];
					default:
						return 0f;
				}
			default:
				return 0f;
		}
	}

	/// <summary>
	/// Offers time as a new best for the current character, level and challenge slot. A stored 0
	/// means no record yet, so the first positive time always wins; after that, only a strictly
	/// smaller time replaces it. Returns true only when a value was written.
	/// </summary>
	bool TryNewRecord(float time)
	{
		// Zero or negative times never touch the stored records, which keeps 0 reserved as the
		// empty marker.
		if (time <= 0) return false;

		switch (GameHandler.PlayerCharacter)
		{
			case GameHandler.Character.Sonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						// For Sonic and Mighty on Ocean Paradise, challenge numbers of 6 and above
						// all share slot 1 instead of their own index. Other characters and levels
						// index by ChallengeNo directly.
						if (GameHandler.ChallengeNo < 6)
						{
							// Example: a stored 80.2 and a time of 75.0 writes 75.0. A stored 0
							// takes any time. A stored 70.0 keeps its value and the method returns
							// false.
							if (GameHandler.GHInstance.Sonic_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Sonic_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
							{
								GameHandler.GHInstance.Sonic_Ocean_Paradise[GameHandler.ChallengeNo] = time;
								return true;
							}
							return false;
						}
						else
						{
							// Uses slot 1 here, not ChallengeNo, following the remapping described
							// above.
							if (GameHandler.GHInstance.Sonic_Ocean_Paradise[1] > time || GameHandler.GHInstance.Sonic_Ocean_Paradise[1] == 0)
							{
								GameHandler.GHInstance.Sonic_Ocean_Paradise[1] = time;
								return true;
							}
							return false;
						}

					// The remaining levels index by ChallengeNo with no remapping.
					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Sonic_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Sonic_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Sonic_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Sonic_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Sonic_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Sonic_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Sonic_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Sonic_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Sonic_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Same rules as for Sonic, including the slot-1 remapping on Ocean Paradise.
			case GameHandler.Character.Mighty:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.ChallengeNo < 6)
						{
							if (GameHandler.GHInstance.Mighty_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Mighty_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
							{
								GameHandler.GHInstance.Mighty_Ocean_Paradise[GameHandler.ChallengeNo] = time;
								return true;
							}
							return false;
						}
						else
						{
							if (GameHandler.GHInstance.Mighty_Ocean_Paradise[1] > time || GameHandler.GHInstance.Mighty_Ocean_Paradise[1] == 0)
							{
								GameHandler.GHInstance.Mighty_Ocean_Paradise[1] = time;
								return true;
							}
							return false;
						}

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Mighty_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Mighty_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Mighty_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Mighty_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Mighty_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Mighty_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Mighty_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Mighty_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Mighty_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// From Shadow on, every level, Ocean Paradise included, indexes by ChallengeNo with no
			// remapping.
			case GameHandler.Character.Shadow:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Shadow_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Shadow_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Ocean_Paradise[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Shadow_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Shadow_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Shadow_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Shadow_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Shadow_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Shadow_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Same best-time check against the Ray arrays.
			case GameHandler.Character.Ray:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Ray_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Ray_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Ocean_Paradise[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Ray_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Ray_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Ray_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Ray_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Ray_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Ray_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Same best-time check against the Metal arrays.
			case GameHandler.Character.Metal:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Metal_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Metal_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Ocean_Paradise[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Metal_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Metal_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Metal_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Metal_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Metal_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Metal_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// SuperSonic reads and writes the arrays with the Super_ prefix.
			case GameHandler.Character.SuperSonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Super_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Super_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Ocean_Paradise[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Super_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Super_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Super_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Super_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Super_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Super_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// ClassicSonic reads and writes the arrays with the Classic_ prefix.
			case GameHandler.Character.ClassicSonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Classic_Ocean_Paradise[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Classic_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Ocean_Paradise[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Classic_Hill_Top_Zone[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Classic_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Hill_Top_Zone[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Classic_Sunset_Boulevard[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Classic_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Sunset_Boulevard[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Classic_Hidden_Base[GameHandler.ChallengeNo] > time || GameHandler.GHInstance.Classic_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Hidden_Base[GameHandler.ChallengeNo] = time;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Any other character stores nothing and reports no record.
			default:
				return false;
		}
	}
	/// <summary>
	/// Stores newRank + 1, so the saved value is 1-based; e.g. a score of 2.4 arrives as 2 and is
	/// saved as 3, and the top score of 5.0 is saved as 6. Unlike times, a higher value is better
	/// here: it replaces the stored one only when strictly greater, or when the stored value is 0.
	/// </summary>
	bool TryNewRank(int newRank)
	{
		// Shifted by one so a score below 1.0 (whole part 0) is still stored as 1 rather than
		// matching the empty marker 0.
		newRank += 1;
		switch (GameHandler.PlayerCharacter)
		{
			case GameHandler.Character.Sonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						// Same Ocean Paradise remapping as in TryNewRecord: challenge numbers 6
						// and up all use slot 1.
						if (GameHandler.ChallengeNo < 6)
						{
							// Example: a stored 2 and a newRank of 3 writes 3. A stored 4 stays 4
							// and the method returns false.
							if (GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
							{
								GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
								return true;
							}
							return false;
						}
						else
						{
							if (GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[1] < newRank || GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[1] == 0)
							{
								GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[1] = newRank;
								return true;
							}
							return false;
						}

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Sonic_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Sonic_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Sonic_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Sonic_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Sonic_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Sonic_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Sonic_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Sonic_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Sonic_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Same rank rules for Mighty, including the slot-1 remapping on Ocean Paradise.
			case GameHandler.Character.Mighty:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.ChallengeNo < 6)
						{
							if (GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
							{
								GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
								return true;
							}
							return false;
						}
						else
						{
							if (GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[1] < newRank || GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[1] == 0)
							{
								GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[1] = newRank;
								return true;
							}
							return false;
						}

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Mighty_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Mighty_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Mighty_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Mighty_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Mighty_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Mighty_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Mighty_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Mighty_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Mighty_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// From Shadow on, rank slots are indexed by ChallengeNo on every level.
			case GameHandler.Character.Shadow:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Shadow_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Shadow_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Shadow_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Shadow_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Shadow_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Shadow_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Shadow_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Shadow_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Shadow_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Same rank check against the Ray rank arrays.
			case GameHandler.Character.Ray:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Ray_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Ray_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Ray_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Ray_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Ray_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Ray_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Ray_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Ray_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Ray_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Same rank check against the Metal rank arrays.
			case GameHandler.Character.Metal:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Metal_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Metal_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Metal_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Metal_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Metal_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Metal_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Metal_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Metal_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Metal_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// SuperSonic uses the Super_Rank_ arrays.
			case GameHandler.Character.SuperSonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Super_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Super_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Super_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Super_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Super_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Super_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Super_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Super_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Super_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// ClassicSonic uses the Classic_Rank_ arrays.
			case GameHandler.Character.ClassicSonic:
				switch (GameHandler.CurrentLevel)
				{
					case LevelSelect.LevelName.Level_Ocean_Paradise:
						if (GameHandler.GHInstance.Classic_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Classic_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Rank_Level_Ocean_Paradise[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hill_Top_Zone:
						if (GameHandler.GHInstance.Classic_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Classic_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Rank_Level_Hill_Top_Zone[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Sunset_Boulevard:
						if (GameHandler.GHInstance.Classic_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Classic_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Rank_Level_Sunset_Boulevard[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;

					case LevelSelect.LevelName.Level_Hidden_Base:
						if (GameHandler.GHInstance.Classic_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] < newRank || GameHandler.GHInstance.Classic_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] == 0)
						{
							GameHandler.GHInstance.Classic_Rank_Level_Hidden_Base[GameHandler.ChallengeNo] = newRank;
							return true;
						}
						return false;
					default:
						return false;
				}
			// Any other character stores no rank.
			default:
				return false;
		}
	}


	/// <summary>
	/// Marks progress in the per-level unlock arrays after a completed stage. Story mode sets slot
	/// 0 of the level's array, and Challenge mode sets the slot at ChallengeNo. Any other mode
	/// unlocks nothing. A notification is sent only the first time a slot becomes true.
	/// </summary>
	void UnlockLevel()
	{
		Debug.Log("checkUnlock " + GameHandler.CurrentLevel + " : " + GameHandler.ChallengeNo + " : " + GameHandler.CurrentGamemode);
		switch (GameHandler.CurrentLevel)
		{
			case LevelSelect.LevelName.Level_Ocean_Paradise:
				switch (GameHandler.CurrentGamemode)
				{
					case GameHandler.GameMode.Story:
						// Slot 0 is the story flag. The notification builds the level name from
						// the enum the same way Start does.
						if (!GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[0])
						{
							NotificationSystem.SendNotification(GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Unlocked!", "You can now play it on Time Attack and Challenges!");
							GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[0] = true;
						}
						break;
					case GameHandler.GameMode.Challenge:
						// Equivalent to ChallengeNo < Length, so an index past the end of the
						// array is skipped. With 5 slots, ChallengeNo 4 passes (5 <= 5) while
						// ChallengeNo 5 does not.
						if (GameHandler.ChallengeNo + 1 <= GameHandler.GHInstance.Level_Ocean_Paradise_Unlock.Length)
						{
							if (!GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[GameHandler.ChallengeNo])
							{
								// The slot written is ChallengeNo, while the message shows
								// ChallengeNo + 1. Finishing with ChallengeNo 2 sets slot 2 and
								// announces Challenge 3.
								NotificationSystem.SendNotification("New Challenge Unlocked!", GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Challenge " + (GameHandler.ChallengeNo + 1).ToString() + " has been unlocked!");
								GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[GameHandler.ChallengeNo] = true;
							}
							else
							{
								// When the slot is already set, this only logs; no notification is
								// repeated.
								Debug.Log("Challenge " + GameHandler.ChallengeNo + "is already Availiable");
							}
						}
						break;
				}
				break;
			// Same story and challenge handling, against the Hill Top Zone unlock array.
			case LevelSelect.LevelName.Level_Hill_Top_Zone:
				switch (GameHandler.CurrentGamemode)
				{
					case GameHandler.GameMode.Story:
						if (!GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[0])
						{
							NotificationSystem.SendNotification(GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Unlocked!", "You can now play it on Time Attack and Challenges!");
							GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[0] = true;
						}
						break;
					case GameHandler.GameMode.Challenge:
						if (GameHandler.ChallengeNo + 1 <= GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock.Length)
						{
							if (!GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[GameHandler.ChallengeNo])
							{
								NotificationSystem.SendNotification("New Challenge Unlocked!", GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Challenge " + (GameHandler.ChallengeNo + 1).ToString() + " has been unlocked!");
								GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[GameHandler.ChallengeNo] = true;
							}
							else
							{
								Debug.Log("Challenge " + GameHandler.ChallengeNo + "is already Availiable");
							}
						}
						break;
				}
				break;
			// Same handling against the Sunset Boulevard unlock array.
			case LevelSelect.LevelName.Level_Sunset_Boulevard:
				switch (GameHandler.CurrentGamemode)
				{
					case GameHandler.GameMode.Story:
						if (!GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[0])
						{
							NotificationSystem.SendNotification(GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Unlocked!", "You can now play it on Time Attack and Challenges!");
							GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[0] = true;
						}
						break;
					case GameHandler.GameMode.Challenge:
						if (GameHandler.ChallengeNo + 1 <= GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock.Length)
						{
							if (!GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[GameHandler.ChallengeNo])
							{
								NotificationSystem.SendNotification("New Challenge Unlocked!", GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Challenge " + (GameHandler.ChallengeNo + 1).ToString() + " has been unlocked!");
								GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[GameHandler.ChallengeNo] = true;
							}
							else
							{
								Debug.Log("Challenge " + GameHandler.ChallengeNo + "is already Availiable");
							}
						}

						break;
				}
				break;
			// Same handling against the Hidden Base unlock array.
			case LevelSelect.LevelName.Level_Hidden_Base:
				switch (GameHandler.CurrentGamemode)
				{
					case GameHandler.GameMode.Story:
						if (!GameHandler.GHInstance.Level_Hidden_Base_Unlock[0])
						{
							NotificationSystem.SendNotification(GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Unlocked!", "You can now play it on Time Attack and Challenges!");
							GameHandler.GHInstance.Level_Hidden_Base_Unlock[0] = true;
						}
						break;
					case GameHandler.GameMode.Challenge:
						if (GameHandler.ChallengeNo + 1 <= GameHandler.GHInstance.Level_Hidden_Base_Unlock.Length)
						{
							if (!GameHandler.GHInstance.Level_Hidden_Base_Unlock[GameHandler.ChallengeNo])
							{
								NotificationSystem.SendNotification("New Challenge Unlocked!", GameHandler.CurrentLevel.ToString().Replace("Level_", "").Replace("_", " ") + " Challenge " + (GameHandler.ChallengeNo + 1).ToString() + " has been unlocked!");
								GameHandler.GHInstance.Level_Hidden_Base_Unlock[GameHandler.ChallengeNo] = true;
							}
							else
							{
								Debug.Log("Challenge " + GameHandler.ChallengeNo + "is already Availiable");
							}
						}
						break;
				}
				break;
			// Levels outside these four unlock nothing.
			default:
				break;
		}
	}

	/// <summary>
	/// Final step of the card: relabels or hides buttons for the game mode, then activates
	/// ControlHolder, which is what lets Update respond to input.
	/// </summary>
	public void EnableControls()
	{
		switch (GameHandler.CurrentGamemode)
		{
			// Story hides the Restart label. Update checks only ControlHolder, not this button,
			// before reacting to Y-LightDash.
			case GameHandler.GameMode.Story:
				Restart.gameObject.SetActive(false);
				break;
			case GameHandler.GameMode.TimeAttack:
				// Continue is relabelled for every non-story mode. The A-Jump action in Update
				// calls NextScene in every mode.
				Continue.text = "Main Menu";
				break;
			default:
				Continue.text = "Main Menu";
				break;
		}
		// Activated last so the labels are already set by the time input is accepted.
		ControlHolder.SetActive(true);
	}
}
