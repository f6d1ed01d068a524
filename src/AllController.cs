/*
 * Activates either the main or the game root object when a scene loads, depending on the scene
 * name recorded in MediatorTools, and only on the first load of that scene. Start then marks
 * loading as finished and applies a day or night look from the stored IsDay text. The day or night
 * look sets both the skybox and the directional light, and the skybox materials are loaded lazily
 * and cached.
 */
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.SceneManagement;
using DebugTool;

/// <summary>
/// 场景加载控制器
/// </summary>
public class AllController : UnityInstanceBase<AllController>
{
    public GameObject mainObj;
    public GameObject gameObj;

    Material _day;
    Material _night;

    protected override void Awake()
    {
        base.Awake();
        // The counters limit activation to one time per scene name: the first Awake in "Main" sees
        // loadMainIndex 0 and raises it to 1, so a later Awake in "Main" falls through to the else
        // branch.
        if (MediatorTools.Instance.sceneName == "Main" && MediatorTools.Instance.loadMainIndex == 0)
        {
            MediatorTools.Instance.loadMainIndex++;
            mainObj.SetActive(true);
        }
        else if (MediatorTools.Instance.sceneName == "Game" && MediatorTools.Instance.loadGameIndex == 0)
        {
            MediatorTools.Instance.loadGameIndex++;
            gameObj.SetActive(true);
        }
        else
        {
            Debug.LogError("不可以走这里");
        }
    }

    void Start()
    {
        MediatorTools.Instance.isLoadOver = true;
        // IsDay is stored as text, and bool.Parse accepts "True" or "False" in any letter case.
        // Any other text throws a FormatException, and null throws an ArgumentNullException.
        ForChangeSceneIsDay(bool.Parse(MediatorTools.Instance.IsDay));
    }
    public void ForChangeSceneIsDay(bool _isDay)
    {
        Debug.LogError("换灯光");
        if (_isDay)
        {
            if (_day==null)
            {
                _day = Resources.Load<Material>("UI/Sky/DaySky");
            }
            RenderSettings.skybox = _day;
            // This needs an object tagged DirectionalLight that has a Light component. FindWithTag
            // returns null when no such object exists, so the next line would throw.
            var lightGo = GameObject.FindWithTag("DirectionalLight");

            lightGo.GetComponent<Light>().intensity = 1;
            lightGo.GetComponent<Light>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
        }
        else
        {
            if (_night==null)
            {
                _night = Resources.Load<Material>("UI/Sky/NightSky");
            }
            RenderSettings.skybox = _night;

            var lightGo = GameObject.FindWithTag("DirectionalLight");
            lightGo.GetComponent<Light>().intensity = 2;
            // Night uses a blue tint (red 0, green 61/255≈0.24, blue 1) at twice the day
            // intensity.
            lightGo.GetComponent<Light>().color = new Color(0 / 255f, 61 / 255f, 255 / 255f, 255 / 255f);
        }
    }
}
