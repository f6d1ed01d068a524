/*
 * Flashes a full-screen damage tint and plays a hit particle effect at a random screen point.
 * Awake makes the Image transparent, loads three effect prefabs and records the screen size.
 * DoDamageFade waits 0.66 s, fades the tint to 0.6 alpha over 0.5 s and then back to 0 over 0.2 s.
 * While the tint fades in, ForRandomEff picks one of five enemy kinds, maps it to a prefab through
 * ForReturnEff, and plays that prefab for four seconds before destroying it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class DamagePanel : UnityInstanceBase<DamagePanel>
{

    Image damageImage;


    GameObject whiteEff;
    GameObject yellowEff;
    GameObject redEff;

    float screenX;
    float screenY;


    protected override void Awake()
    {
        base.Awake();

        damageImage = GetComponent<Image>();
        damageImage.color = new Color(1, 1, 1, 0);
        whiteEff = Resources.Load<GameObject>("Prefabs/Effect/BeHurt/white");
        yellowEff = Resources.Load<GameObject>("Prefabs/Effect/BeHurt/yellow");
        redEff = Resources.Load<GameObject>("Prefabs/Effect/BeHurt/red");
        // The screen size is read only once, so after a resize the effects are still placed within
        // the old bounds.
        screenX = Screen.width;
        screenY = Screen.height;
    }

    public void DoDamageFade()
    {
        StartCoroutine(HelpDoFade());
    }

    IEnumerator HelpDoFade()
    {
        yield return new WaitForSeconds(0.66f);
        damageImage.DOFade(0.6f, 0.5f).OnComplete(() =>
        {
            damageImage.DOFade(0, 0.2f);
        });

        ForRandomEff();

    }


    void ForRandomEff()
    {
        EnemyEnum _tempEnemy = EnemyEnum.PearEnemy;
        // The int form of Random.Range excludes its upper bound, so range runs from 0 to 4 and the
        // default case never runs.
        int range = Random.Range(0, 5);
        switch (range)
        {
            case 0:
                _tempEnemy = EnemyEnum.PearEnemy;
                break;
            case 1:
                _tempEnemy = EnemyEnum.DragonFruitEnemy;
                break;
            case 2:
                _tempEnemy = EnemyEnum.WatermelonEnemy;
                break;
            case 3:
                _tempEnemy = EnemyEnum.CocoEnemy;
                break;
            case 4:
                _tempEnemy = EnemyEnum.PineAppleEnemy;
                break;


            default:
                break;
        }

        GameObject _tempEff = ForReturnEff(_tempEnemy);
        float _screenX = Random.Range(0, screenX);
        float _screenY = Random.Range(0, screenY);

        // A z of 10 puts the effect 10 units in front of the main camera. For example, the screen
        // centre lands on the camera's view axis.
        Vector3 _screenPosi = Camera.main.ScreenToWorldPoint(new Vector3(_screenX, _screenY, 10));
        _tempEff.transform.position = _screenPosi;

        _tempEff.GetComponent<ParticleSystem>().Play();

        Destroy(_tempEff, 4f);




    }




    GameObject ForReturnEff(EnemyEnum _enemyType)
    {
        // TomatoEnemy, CherryEnemy and any other value fall through to the white effect.
        switch (_enemyType)
        {
            case EnemyEnum.PearEnemy:
                return Instantiate(whiteEff);

            case EnemyEnum.DragonFruitEnemy:
                return Instantiate(yellowEff);

            case EnemyEnum.WatermelonEnemy:
            case EnemyEnum.CocoEnemy:
            case EnemyEnum.PineAppleEnemy:
                return Instantiate(redEff);

            case EnemyEnum.TomatoEnemy:

                break;
            case EnemyEnum.CherryEnemy:
                break;
            default:
                break;
        }

        return Instantiate(whiteEff);

    }

}
