/*
 * Keeps a counter per game mode in PlayerPrefs. ForSavePlayerPrefs sends LevelGame and EndLessGame
 * to counters stored as strings under LevelGameNum and EndLessGameNum. Each counter starts at "1"
 * and rises by one on every call, while DailyTaskGame only logs an error.
 */
using UnityEngine;

public class HelpPlayerPrefs : UnityInstanceBase<HelpPlayerPrefs>
{

    protected override void Awake()
    {
        base.Awake();
    }


    public void ForSavePlayerPrefs(GameModeEnum gameType)
    {
        switch (gameType)
        {

            case GameModeEnum.LevelGame:
                SaveLevelGameNum();
                //闯关模式
                break;

            case GameModeEnum.EndLessGame:
                SaveEndLessGameNum();
                //无尽模式
                break;

            case GameModeEnum.DailyTaskGame:
                Debug.LogError("没有每日任务模式了");
                //每日任务模式
                break;

            default:
                break;
        }

    }


    private void SaveLevelGameNum()
    {
        Debug.LogError(PlayerPrefs.GetString("LevelGameNum") + "---");
        if (!PlayerPrefs.HasKey("LevelGameNum"))
        {
            PlayerPrefs.SetString("LevelGameNum", "1");
        }
        else
        {
            // The count is stored as a string, so it is parsed back to an int first. For example,
            // "4" is saved back as "5", and a non-numeric stored value makes int.Parse throw.
            int _num = int.Parse(PlayerPrefs.GetString("LevelGameNum"));
            _num += 1;
            PlayerPrefs.SetString("LevelGameNum", _num.ToString());
        }

    }

    private void SaveEndLessGameNum()
    {
        if (!PlayerPrefs.HasKey("EndLessGameNum"))
        {
            PlayerPrefs.SetString("EndLessGameNum", "1");
        }
        else
        {
            int _num = int.Parse(PlayerPrefs.GetString("EndLessGameNum"));
            _num += 1;
            PlayerPrefs.SetString("EndLessGameNum", _num.ToString());
        }

    }

}
