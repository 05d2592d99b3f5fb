/*
 * Outside debug and only in normal game mode, ball entry has RevertMap load a grid level, with
 * both flags false, and then unload one.
 */
using UnityEngine;

public class TriggerLoadAndUnLoad : BaseTriggerBox
{
    
	public override void Initialize ()
    {
        base.Initialize();        
	}

    bool m_bIsEnter = false;

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        if (!GameLauncher._gameLancher.isDebug && GameController.m_gameControl.CurMode == GameMode.GameModel)
        {
                RevertMap.LoadGridLevel(false,false);
                RevertMap.UnLoadGridLevel();

        }

    }
	
}
