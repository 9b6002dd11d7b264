/*
 * Holds end-of-race results for the results screen. OverArgs bundles rank rows, per-lap stats,
 * stars, rank and reward multiple; SetInfo fills in the time, best time, first-pass award and
 * record after construction. OverRankInfoArgs turns its finish time into text as soon as it is
 * created, through Help.FormatSeconds. Help splits times into minutes, seconds and hundredths, all
 * from whole hundredths truncated from the float, and adds a get-or-add component helper.
 */
using UnityEngine;

public class OverArgs
{
    public OverRankInfoArgs[] carsArgs;
    public LapdateArgs[] lapdates;

    public int rank;
    public int firstPassAward;
    public int passAward;

    public int star;

    public bool hasBestTime;
    public float besttime;

    public float time;

    public int record;

    public bool winorlose;

    public int currentmapid;

    public bool isExam;
    public int examname;

    public int rewadMultiple;

    public OverArgs(OverRankInfoArgs[] rankArgs,LapdateArgs[] lapArgs,int stars,int currentmapid,bool isExam,int examname,int rank,int rewadMultiple){
        carsArgs = rankArgs;
        lapdates = lapArgs;
        star = stars;
        this.currentmapid = currentmapid;
        // Any nonzero star count is a win; zero stars is a loss.
        winorlose = stars == 0 ? false : true;
        this.isExam = isExam;
        this.examname = examname;
        this.rank = rank;
        this.rewadMultiple = rewadMultiple;
    }

    /// <summary>
    /// Meant to follow the constructor, because the first-pass award check reads star.
    /// </summary>
    public void SetInfo(bool hasBestTime,float besttime,float time,int firstPassAward,int record)
    {
        this.besttime = besttime;
        this.hasBestTime = hasBestTime;
        this.time = time;

        // The first-pass award is kept only when no best time existed and at least one star was
        // earned; otherwise it is zeroed.
        if (!hasBestTime && star > 0)
        {
            this.firstPassAward = firstPassAward;
        }
        else
        {
            this.firstPassAward = 0;
        }

        if (time < 0)
        {
            this.record = record;
        }
        else
        {
            record = 0;
        }
    }
}


public class OverRankInfoArgs
{
    public bool isPlayer;
    public int rank;
    public string racername;
    public string carname;
    public float timer;

    public string time;
    
	public int alllap;

	public CarLevel cl;

    public OverRankInfoArgs(int rank, string racername,CarLevel cl , string carname, float timer, bool isPlayer,int alllap)
    {
        this.rank = rank;
        this.racername = racername;
        this.carname = carname;
        
		this.alllap = alllap;

        this.timer = timer;
        // Formats the text from timer right away, so timer must be assigned first; if timer
        // changes later, call SetTime again to refresh the text.
        SetTime();

		this.cl = cl;

        this.isPlayer = isPlayer;

    }

	
    public void SetTime()
    {
        time = Help.FormatSeconds(timer);
    }
}


public class LapdateArgs
{
    public int lap;
    public float time;
    public int useNosNum;
    public int crashNum;

    public LapdateArgs(int lap, float time,int useNosNum,int crashNum)
    {
        this.lap = lap;
        this.time = time;
        this.useNosNum = useNosNum;
        this.crashNum = crashNum;
    }

}

public static class Help
{

    /// <summary>
    /// Extension method: returns the component of type T already on the object, or adds one only
    /// when none is found.
    /// </summary>
    public static T GetOrCreateComponent<T>(this GameObject go) where T : MonoBehaviour
    {
        T c = go.GetComponent<T>();
        if (c == null)
        {
            c = go.AddComponent<T>();
        }
        return c;
    }

	public static string FormatSeconds(float elapsed)
    {
        // Works in whole hundredths, truncating. For example, 65.5 gives t 6550, min 1, seconds 5
        // and hundredths 50, shown as 01:05.50. Minutes are not wrapped, so 100 minutes print as
        // 100.
        int t = (int)(elapsed * 100f);
        int seconds = t / 100 % 60;
        int hundredths = t % 100;
        int min = t / 6000;
        return string.Format("{0:00}:{1:00}.{2:00}", min, seconds, hundredths);
    }
    public static int Minutes(float elapsed)
    {
        int t = (int)(elapsed * 100f);
        // Equal to t / 6000: whole minutes, not wrapped at an hour.
        return t / 100 / 60;
    }
    public static int Seconds(float elapsed)
    {
        int t = (int)(elapsed * 100f);
         // Seconds within the current minute, 0 to 59, matching the seconds part of FormatSeconds.
        return t % 6000 / 100;
    }
    public static int Hundredths(float elapsed)
    {
        int t = (int)(elapsed * 100f);
        // The last two digits of the hundredths count, 0 to 99.
        return t % 100;
    }
}
