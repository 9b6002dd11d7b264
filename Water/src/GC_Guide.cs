/*
 * The tutorial race of the Guide scene: a classic race in which GuideView teaches the controls.
 * Once the race runs, the player chooses the control and learns to steer; at a quarter, a half and
 * three quarters of the lap come the boost, the brake and the drift. The boost of the tutorial is
 * the small one. Finishing the race records that the tutorial is done.
 */
public class GC_Guide : GC_Classics
{
    private int step;

    public override void LoadMaps()
    {
        base.LoadMaps();
        PanelBase<GameView>.Instance.InitInGuideScene();
    }

    public override void GameRacing()
    {
        base.GameRacing();
        PanelBase<GuideView>.Instance.ShowSelectControll();
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        // One hint at a time: the next waits until the player has closed the one on screen.
        if (over || step >= 3 || PanelBase<GuideView>.Instance.txtDes.transform.parent.gameObject.activeSelf)
        {
            return;
        }
        if (playerAICarControll.pointNum * 4 < (step + 1) * GamePlay.Instance.rankWay.waypoints.Count)
        {
            return;
        }
        step++;
        switch (step)
        {
            case 1:
                PanelBase<GameView>.Instance.InitFullGuideScene();
                PanelBase<GameView>.Instance.ActiveBtnFull();
                PanelBase<GuideView>.Instance.ShowHintForBtnFull();
                break;
            case 2:
                PanelBase<GuideView>.Instance.ShowHintForBtnBrake();
                break;
            case 3:
                PanelBase<GuideView>.Instance.ShowHintForDrift();
                break;
        }
    }

    public override void UseFullInGuide()
    {
        UseNosInGame();
    }

    public override void GameOver()
    {
        base.GameOver();
        PlayerManager.Instance.GuideEd = true;
    }
}
