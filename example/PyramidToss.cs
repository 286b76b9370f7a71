using UnityEngine;

/// <summary>
/// The Pyramid Toss root: the can game's manager, level, cans, balls and input. The cans stand in a
/// pyramid on the table 5 units behind the screen centre; the balls wait low on the screen, each on
/// its own ray from the camera, and a tapped ball moves to the throw spot.
/// </summary>
public static class PyramidToss
{
    static readonly Vector3[] CanSpots =
    {
        new Vector3(-1, 0.5f, 5), new Vector3(0, 0.5f, 5), new Vector3(1, 0.5f, 5),
        new Vector3(-0.5f, 1.5f, 5), new Vector3(0.5f, 1.5f, 5),
    };

    public static GameObject Root()
    {
        GameObject root = Make.Node((Transform)null, "PyramidToss");
        Make.Set(Make.Add<Cdk_GameStateManager>(root), "mfCanMass", 1f);

        // CanTextures[0] marks the explosive can; 1..7 are the round colours.
        var materials = new Material[8];
        materials[0] = new Material { name = "Explosive", color = Color.red };
        for (int i = 1; i < materials.Length; i++)
            materials[i] = new Material { name = "Can" + i };
        GameObject level = Make.Node(root, "Level");
        var cans = new cdkCanHandler[CanSpots.Length];
        for (int i = 0; i < cans.Length; i++)
            cans[i] = Can(level, "Box " + (i + 1), CanSpots[i], materials[1]);
        LevelHandler levelHandler = Make.Add<LevelHandler>(level);
        Make.Set(levelHandler, "canNumber", cans.Length);
        Make.Set(levelHandler, "mCanBehaviour", cans);
        Make.Set(levelHandler, "CanTextures", materials);

        Make.Collider(Make.Node(root, "CdkTableBoard", new Vector3(0, -0.5f, 5)), 0.5f, true);
        Make.Collider(Make.Node(root, "TriggerCube", new Vector3(0, -1.5f, 7)), 0.5f, true);
        Make.Collider(Make.Node(root, "Cdk_Plane", new Vector3(0, -4.5f, 5)), 0.5f);

        Transform spot = Make.Node(root, "ThrowSpot", new Vector3(0, -2, 0)).transform;
        for (int i = 0; i < 3; i++)
            Ball(root, "Ball " + i, new Vector3(1.5f * i - 1.5f, -3, 0), spot);

        // _FlickCamera stays null: its Awake takes Camera.main, the scene camera.
        GameObject input = Make.Node(root, "FlickInput");
        PC_FlickInputHandlers flick = Make.Add<PC_FlickInputHandlers>(input);
        flick._ControType = eFlickParameter.distance;
        flick._DefaultPrjectileAngle = 20;

        // ClickDetection's ray comes from Camera.main; FlickCam only has to be set, so it is the
        // game's own view, kept disabled so it never becomes the main camera.
        GameObject view = Make.Node(root, "FlickCam", new Vector3(0, 0, -10));
        Camera cam = Make.Add<Camera>(view);
        cam.enabled = false;
        Make.Add<ClickDetection>(view).FlickCam = cam;
        return root;
    }

    /// <summary>A can with its effects and the trigger child that reports its fall.</summary>
    static cdkCanHandler Can(GameObject level, string name, Vector3 position, Material material)
    {
        GameObject can = Make.Node(level, name, position);
        cdkCanHandler handler = Make.Add<cdkCanHandler>(can);
        Make.Set(handler, "psFX", Make.Particles(can, "FX", 0.5f));
        Make.Set(handler, "psExplosion", Make.Particles(can, "Explosion", 1f));
        Make.Add<MeshRenderer>(can).material = material;
        Make.Add<Rigidbody>(can);
        Make.Collider(can, 0.5f);
        GameObject trigger = Make.Node(can, "Trigger");
        Make.Collider(trigger, 0.3f, true);
        Make.Set(Make.Add<CanTrigger>(trigger), "myParentHandler", handler);
        return handler;
    }

    static void Ball(GameObject root, string name, Vector3 position, Transform spot)
    {
        GameObject ball = Make.Node(root, name, position);
        Make.Add<CdkBallHandler>(ball);
        Make.Add<MH_Control>(ball).mtDestination = spot;
        Make.Add<Rigidbody>(ball);
        Make.Add<TrailRenderer>(ball);
        Make.Collider(ball, 0.4f);
    }
}
