/*
 * Elimination. Every passtimer seconds of the map the last car is knocked out: it stops, keeps its
 * place and leaves activeCars, so the others are ranked among themselves. If the player is the one
 * knocked out, the race is lost. Knock-outs stop when the player is the only car left.
 */
using UnityEngine;

public class GC_WeedOut : GC_Classics
{
    private float nextOut;

    protected override void ShowRule()
    {
        nextOut = MapManager.Instance.currentMap.passtimer;
    }

    public override void CalculateAndUpdateTime()
    {
        base.CalculateAndUpdateTime();
        if (over || activeCars.Count <= 1)
        {
            return;
        }
        nextOut -= Time.deltaTime;
        PanelBase<GameInfoView>.Instance.txtNexteltminationTime.text = Mathf.CeilToInt(nextOut).ToString();
        if (nextOut > 0)
        {
            return;
        }
        nextOut = MapManager.Instance.currentMap.passtimer;
        RCC_AICarController last = activeCars[0];
        for (int i = 1; i < activeCars.Count; i++)
        {
            if (activeCars[i].rank > last.rank)
            {
                last = activeCars[i];
            }
        }
        activeCars.Remove(last);
        PanelBase<GameInfoView>.Instance.ShowtxtOut(last.racername + " " + TextLanguageManager.GetStringByTag(TextTag.Out));
        if (last == playerAICarControll)
        {
            GameOver();
            return;
        }
        last.enabled = false;
        last.starttime = false;
        last.carController.gasInput = 0;
        last.carController.brakeInput = 1;
    }

    /// <summary>
    /// A knocked-out player has left activeCars and loses, whatever place it stopped in.
    /// </summary>
    protected override void CalculateStar(int rank)
    {
        if (!activeCars.Contains(playerAICarControll))
        {
            star = 0;
            return;
        }
        base.CalculateStar(rank);
    }
}
