/*
 * Race against the clock. The map's passtimer is the limit: finishing within it wins one star,
 * 10 seconds under it two and 20 seconds under it three; the HUD shows the limit itself. Past the
 * limit the player is out of time and the race is lost.
 */
public class GC_LimitTime : GC_Classics
{
    private bool outTime;

    protected override void ShowRule()
    {
        PanelBase<GameInfoView>.Instance.ShowLimitTime(MapManager.Instance.currentMap.passtimer);
    }

    public override void CalculateAndUpdateTime()
    {
        base.CalculateAndUpdateTime();
        if (!outTime && minute * 60 + second + millisecond > MapManager.Instance.currentMap.passtimer)
        {
            outTime = true;
            PanelBase<GameInfoView>.Instance.ShowPlayerOutTime(TextLanguageManager.GetStringByTag(TextTag.Out));
            GameOver();
        }
    }

    protected override void CalculateStar(int rank)
    {
        float limit = MapManager.Instance.currentMap.passtimer;
        star = alltime <= limit - 20 ? 3 : alltime <= limit - 10 ? 2 : alltime <= limit ? 1 : 0;
        SaveStar();
    }
}
