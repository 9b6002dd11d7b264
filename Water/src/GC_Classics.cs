/*
 * The classic race: the map's laps against the AI cars. The first three places win three, two and
 * one star. The other modes build on it with their own rule.
 */
public class GC_Classics : GameControll
{
    public override void LoadMaps()
    {
        base.LoadMaps();
        ShowRule();
    }

    /// <summary>
    /// The classic race shows none of the time and elimination widgets, so they leave the HUD.
    /// </summary>
    protected virtual void ShowRule()
    {
        PanelBase<GameInfoView>.Instance.DestroySomeThing();
    }

    protected override void CalculateStar(int rank)
    {
        star = rank <= 3 ? 4 - rank : 0;
        SaveStar();
    }

    /// <summary>
    /// A won race passes the map (its time becomes the map's BestTime) and the map keeps its most stars.
    /// </summary>
    protected void SaveStar()
    {
        if (star > 0)
        {
            PassCurrentMap();
        }
        if (star > MapManager.Instance.currentMap.StarNum)
        {
            MapManager.Instance.currentMap.StarNum = star;
        }
    }
}
