/*
 * Singleton game-mode controller for the level mode, created on first access. On Awake it sets its
 * type to the level mode. Its enemy-spawn, start and loss hooks all defer straight to the base
 * class.
 */
using UnityEngine;


public class LevelGameComing : GameComingBase
{
    private static LevelGameComing instance;

    public static LevelGameComing Instance
    {
        get
        {
            // The first access creates a GameObject named after the type and adds this component,
            // which runs Awake and sets the mode.
            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(LevelGameComing) + "(Instance)");
                instance = obj.AddComponent<LevelGameComing>();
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
        Type = GameModeEnum.LevelGame;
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
