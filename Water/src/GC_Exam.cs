/*
 * The exam of an episode: only first place passes, with three stars. Passing unlocks what
 * PassCurrentMap unlocks, once the results have been built for the exam map.
 */
public class GC_Exam : GC_Classics
{
    protected override void CalculateStar(int rank)
    {
        star = rank == 1 ? 3 : 0;
        if (star > MapManager.Instance.currentMap.StarNum)
        {
            MapManager.Instance.currentMap.StarNum = star;
        }
    }

    public override void GameOver()
    {
        if (over)
            return;
        base.GameOver();
        if (star > 0)
        {
            PassCurrentMap();
        }
    }
}
