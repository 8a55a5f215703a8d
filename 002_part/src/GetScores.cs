/*
 * Reads the saved best time and score for the current level file and mission number from
 * PlayerPrefs. It writes them into two text fields and shows placeholders when none exist.
 */
using UnityEngine;
using TMPro;

public class GetScores : MonoBehaviour
{
    public TextMeshProUGUI TimeRecord, ScoreRecord;
    public void GetScoresInfo()
    {
        float Time = PlayerPrefs.GetFloat("Time" + GameHandler.SHLevelFile + MissionPoolGiver.MNumber, 9999f);
        // 9999 is the default returned when no time is stored, so it means there is no record.
        if (Time == 9999)
        {
            TimeRecord.text = "-:--.--";
        }
        else
        {
            float _mTime = Time;
            // The cast before dividing gives whole minutes: 125.5 s gives 2 and 5.50, shown as
            // 02:05.50.
            float _mMinutes = (int)_mTime / 60;
            float _mSeconds = _mTime % 60f;

            string _minutes = _mMinutes.ToString("00");
            string _seconds = _mSeconds.ToString("00.00");
            TimeRecord.text = _minutes + ":" + _seconds;
        }

        float Score = PlayerPrefs.GetInt("Score" + GameHandler.SHLevelFile + MissionPoolGiver.MNumber.ToString(), 0);
        Debug.Log(GameHandler.SHLevelFile + MissionPoolGiver.MNumber.ToString());
        // A score of 0 is the default for a missing key and shows as dashes. Any other score is
        // padded to 7 digits.
        if (Score == 0)
        {
            ScoreRecord.text = "------";
        }
        else
        {
            ScoreRecord.text = Score.ToString("0000000");
        }
    }
}
