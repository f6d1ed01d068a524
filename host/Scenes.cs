using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, with what the scripts find in them: Unity's part, not the game's.
/// </summary>
public static class Scenes
{
    public const string First = "Scenes/Load";
    public const string Game = "Scenes/Game";

    /// <summary>Starts the program as the player would: the loading scene, which loads the game scene.</summary>
    public static void Start()
    {
        Engine.SceneBuilder = Build;
        Engine.SceneNames.Add(First);
        Engine.SceneNames.Add(Game);
        Engine.LoadSceneNow(First);
    }

    static void Build(string name)
    {
        if (name == First) BuildLoad();
        else BuildGame();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The opening canvas with its loading bar, and the Load marker that the home panel waits on.</summary>
    static void BuildLoad()
    {
        GameObject canvas = Child(null, "LoadCanvas");
        canvas.AddComponent<RealLoadingPanel>();
        GameObject run = Child(Child(canvas, "LoadingImageBack"), "LoadingImageRun");
        run.AddComponent<Image>();
        Child(run, "LoadingText").AddComponent<Text>();
        Child(Child(canvas, "ShowUI"), "StartBut");
        Child(null, "Load").AddComponent<Load>();
    }

    /// <summary>
    /// The game scene: the Canvas, the player's camera, the light, AllController with the main and game roots
    /// (it opens the one MediatorTools asks for), the spawn points and the timer driver.
    /// </summary>
    static void BuildGame()
    {
        Child(null, "Canvas");

        GameObject player = Child(null, "Player");
        player.AddComponent<Player>();
        GameObject camera = Child(player, "MainCamera");
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioSource>();

        GameObject light = Child(null, "Directional Light");
        light.tag = "DirectionalLight";
        light.AddComponent<Light>();

        GameObject all = Child(null, "AllController");
        GameObject mainRoot = Child(all, "MainRoot");
        mainRoot.SetActive(false);
        mainRoot.AddComponent<GameRoot>();
        GameObject gameRoot = Child(all, "GameRoot");
        gameRoot.SetActive(false);
        gameRoot.AddComponent<GameController>();
        GameObject plane = Child(gameRoot, "Plane");
        GameObject pos = Child(plane, "Pos");
        var bornTrans = new Transform[5];
        for (int i = 1; i <= 5; i++)
        {
            bornTrans[i - 1] = Child(pos, "Pos" + i).transform;
            bornTrans[i - 1].position = new Vector3(-20 + 10 * (i - 1), 0, 30);
        }
        plane.AddComponent<Plane>().bornTrans = bornTrans;
        AllController controller = all.AddComponent<AllController>();
        controller.mainObj = mainRoot;
        controller.gameObj = gameRoot;

        Child(null, "teatTimer").AddComponent<TestTimer>();
    }
}
