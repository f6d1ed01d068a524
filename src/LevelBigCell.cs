/*
 * Given a big level number, reads that level's small-level data from Model.Instance, with
 * smallLevelNum fixed at eight.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelBigCell : UnityInstanceBase<LevelBigCell>
{


    int smallLevelNum = 8;

    protected override void Awake()
    {
        base.Awake();
    }

    public void ForCloneSmallCell(int bigLevelNum)
    {
        Dictionary<string, List<List<string>>> _smallLevelDataDic = Model.Instance.ReadLevelGameData(bigLevelNum);

        for (int i = 1; i <= smallLevelNum; i++)
        {

        }

    }
}
