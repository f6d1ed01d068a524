/*
 * Singleton game-mode controller for the endless mode, created on first access. On Awake it tags
 * itself as the endless mode. Its spawn, start and loss hooks defer to the base class.
 */
using UnityEngine;

public class EndlessGameComing : GameComingBase
{
    private static EndlessGameComing instance;

    public static EndlessGameComing Instance
    {
        get
        {
            // The first access builds a fresh GameObject named after the type and adds this
            // component, whose Awake sets the mode.
            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(EndlessGameComing) + "(Instance)");
                instance = obj.AddComponent<EndlessGameComing>();
            }
            return instance;
        }
    }

    protected override void Awake()
    {
		base.Awake();
		ForInitialize();
    }

    private void ForInitialize()
    {
		Type = GameModeEnum.EndLessGame;
    }

	protected override void EnemyStartBirth()
	{
		base.EnemyStartBirth();
	}

	protected override void EnemyStopBirth()
	{
		base.EnemyStopBirth();
	}

	public override void GameComing()
	{	
		base.GameComing();
	}

	public override void GameLosed()
	{
		base.GameLosed();
	}
}
