/*
 * Returns n distinct random whole numbers from 1 to total, in random order.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTools : UnityInstanceBase<RandomTools>
{

    protected override void Awake()
    {
        base.Awake();
    }


    //用到随机算法
    public int[] GetRandomSequence(int total,int n)
    {
        int[] data=new int[total];
        int[] mArray = new int[n];
        for(int i=0;i<total;i++)
        {
            data[i]=i+1;
        }
        int m=total-1;
        for(int i=0;i<n;i++)
        {
            // This is a partial Fisher–Yates shuffle: each pick moves the last unpicked value into
            // the taken slot. With total 5, a first index of 1 takes 2 and moves 5 into slot 1. n
            // must not exceed total.
            int index=Random.Range(0,m+1);
            mArray[i]=data[index];
            data[index]=data[m];
            m--;
        }
        return mArray;
    }


}
