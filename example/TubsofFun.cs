/*
 * Builds the Tubs of Fun object tree in code. Root creates the game manager and the flick camera,
 * then Fruits and Disk hang the round's fruits and the turning basket disk under the same root.
 * The FX node gets one basket effect and one fail effect per basket. The one camera made in Root
 * goes to both the manager and the ClickDetection on the Flick node. Baskets sets how many
 * baskets, basket mesh filters and effects of each kind are made, so those arrays stay the same
 * length.
 */
using UnityEngine;

/// <summary>
/// The Tubs of Fun root: the basket game's manager, fruits, disk, baskets and input.
/// </summary>
public static class TubsofFun
{
    /// <summary>
    /// Each colour gives one mesh holder under BasketMeshes and is stored in the disk's field named
    /// "Mesh" plus the colour.
    /// </summary>
    static readonly string[] Colours = { "Red", "Yellow", "Green" };
    static readonly string[] Baskets = { "D_basket001", "D_basket003", "D_basket004" };

    public static GameObject Root()
    {
        GameObject root = Make.Node((Transform)null, "TubsofFun");
        PT_GameManager manager = Make.Add<PT_GameManager>(root);
        Camera camera = Make.Add<Camera>(Make.Node(root, "FlickCamera", new Vector3(0, 0, -10)));
        Make.Set(manager, "mcFlickCamera", camera);
        Make.Set(manager, "mtThrowSpot", Make.Node(root, "ThrowSpot", new Vector3(0, -1, 0)).transform);
        Fruits(root);
        Disk(root);
        GameObject fx = Make.Node(root, "FX");
        Make.Set(Make.Add<BushelBasketPartcleFX>(fx), "BasketFX", Effects(fx, "BasketFX"));
        // This reads back the BushelBasketPartcleFX added on the line above, so it must come after
        // that line.
        Make.Set(fx.GetComponent<BushelBasketPartcleFX>(), "FailFX", Effects(fx, "FailFX"));
        Make.Collider(Make.Node(root, "Tray", new Vector3(0, -3.5f, 1)), 1f);
        Make.Collider(Make.Node(root, "Floor", new Vector3(0, -6, 0)), 1f);
        GameObject flick = Make.Node(root, "Flick");
        PC_FlickInputHandlers handler = Make.Add<PC_FlickInputHandlers>(flick);
        handler._ControType = eFlickParameter.distance;
        handler._DefaultPrjectileAngle = 30;
        Make.Add<ClickDetection>(flick).FlickCam = camera;
        return root;
    }

    /// <summary>
    /// RoundManager with 27 fruits in three colour bands of nine, lined up behind the tray, and the
    /// five spots on the tray they are placed at.
    /// </summary>
    static void Fruits(GameObject root)
    {
        GameObject go = Make.Node(root, "RoundManager");
        RoundManager rounds = Make.Add<RoundManager>(go);
        var fruits = new GameObject[27];
        for (int i = 0; i < fruits.Length; i++)
        {
            // X runs from -2.6 for fruit 0 to 2.6 for fruit 26 in steps of 0.2, a row centred on 0
            // at y -4.5 and z 2.
            fruits[i] = Make.Node(go, "Fruit" + i, new Vector3(-2.6f + 0.2f * i, -4.5f, 2));
            // Integer division makes the colour bands: fruits 0 to 8 get state 0, 9 to 17 get 1,
            // and 18 to 26 get 2; for example, fruit 13 gives 13 / 9 = 1.
            Make.Set(Make.Add<PT_PaperBallScrpt>(fruits[i]), "type", (PT_GameManager.ColorStates)(i / 9));
            Make.Add<MH_Control>(fruits[i]);
            Make.Add<Rigidbody>(fruits[i]).isKinematic = true;
            Make.Collider(fruits[i], 0.4f);
        }
        var spots = new Transform[5];
        for (int k = 0; k < spots.Length; k++)
            spots[k] = Make.Node(go, "Spot" + k, new Vector3(-2 + k, -3, 0)).transform;
        Make.Set(rounds, "arrBalls", fruits);
        Make.Set(rounds, "arrSpots", spots);
        // Unlike every other node here, BallAppearance is made with no parent, so it is not under
        // the game root.
        GameObject appear = Make.Node((Transform)null, "BallAppearance");
        Make.Add<ParticleSystem>(appear).playOnAwake = true;
        Make.Set(rounds, "psBallAppearance", appear);
    }

    /// <summary>
    /// The turning disk with the three baskets at 120 degrees; each basket has a "Cylinder" trigger
    /// inside it. The round's basket meshes come from three named mesh holders.
    /// </summary>
    static void Disk(GameObject root)
    {
        GameObject disk = Make.Node(root, "Disk", new Vector3(0, 1, 3));
        PT_DiskRotation rotation = Make.Add<PT_DiskRotation>(disk);
        rotation._GoDisk = disk;
        GameObject meshes = Make.Node(root, "BasketMeshes");
        foreach (string colour in Colours)
        {
            MeshFilter filter = Make.Add<MeshFilter>(Make.Node(meshes, colour));
            filter.mesh = new Mesh { name = "Basket" + colour };
            Make.Set(rotation, "Mesh" + colour, filter);
        }
        var filters = new MeshFilter[Baskets.Length];
        for (int i = 0; i < Baskets.Length; i++)
        {
            // Baskets 0, 1 and 2 get angles of 0, 120 and 240 degrees; on a radius of 2, basket 1
            // sits at about (-1, 0, 1.73) on the disk.
            float angle = i * 2 * Mathf.PI / 3;
            GameObject basket = Make.Node(disk, Baskets[i], new Vector3(2 * Mathf.Cos(angle), 0, 2 * Mathf.Sin(angle)));
            Make.Collider(basket, 0.6f);
            filters[i] = Make.Add<MeshFilter>(basket);
            GameObject inside = Make.Node(basket, "Cylinder", new Vector3(0, 0.2f, 0));
            Make.Collider(inside, 0.5f, true);
            Make.Set(Make.Add<BasketHandler>(inside), "mfCatching", 0.5f);
            Make.Set(inside.GetComponent<BasketHandler>(), "myColor", new Color(0.6f, 0.4f, 0.2f, 1));
            Make.Add<MeshRenderer>(inside).sharedMaterial = new Material { name = "Wicker" };
        }
        // The filters are in the same order as Baskets, so filter i belongs to the basket at angle
        // i.
        Make.Set(rotation, "arrBasketMesh", filters);
    }

    static ParticleSystem[] Effects(GameObject parent, string prefix)
    {
        var effects = new ParticleSystem[Baskets.Length];
        // The names are the prefix plus the index, for example BasketFX0 to BasketFX2.
        for (int i = 0; i < effects.Length; i++)
            effects[i] = Make.Particles(parent, prefix + i);
        return effects;
    }
}
