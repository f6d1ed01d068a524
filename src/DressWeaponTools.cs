/*
 * Collects the dress state chosen for owned weapons in the store, then writes every collected
 * entry to HavedWeaponData when ForLoadingToGameScene is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DressWeaponTools : UnityInstanceBase<DressWeaponTools>
{

    Dictionary<string,string> dressWeaponDic;

    protected override void Awake()
    {
        base.Awake();

        dressWeaponDic = new Dictionary<string, string> ();

    }

    //把商店中选择的拥有的礼包的信息存储起来，然后再装备，比较安全
    public void ForSaveHaveWeaponInCpu(string ID,Image _thisImg,Sprite dressSprite,Sprite dressOverSprite)
    {

        string IsDress = "0";
        // The state comes from the sprite the image shows: dressSprite gives "0", dressOverSprite
        // gives "1", and any other sprite logs and records nothing.
        if (_thisImg.sprite == dressSprite)
        {

            IsDress = "0";

        }
        else if (_thisImg.sprite == dressOverSprite)
        {

            IsDress = "1";
        }
        else
        {


            Debug.LogError ("商城的");

            return;

        }

        // A repeated ID overwrites the earlier state, so only the last choice per weapon gets
        // written.
        if (!dressWeaponDic.ContainsKey (ID))
        {
            dressWeaponDic.Add (ID, IsDress);

        }
        else
        {
            dressWeaponDic [ID] = IsDress;

        }

    }

    public void ForLoadingToGameScene()
    {
        // The dictionary is not cleared afterwards, so a later call writes the same entries again.
        foreach (KeyValuePair<string,string> kv in dressWeaponDic)
        {
            string useString = "update HavedWeaponData set IsDress = \'" +kv.Value+ "\' where ID = \'"+kv.Key+"\'";
            SqliteTools.Instance.ForExecutePlayerMessage (SqliteEnum.Update, useString);

        }

    }




}
