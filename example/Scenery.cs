using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hub's scenery and toys on its canvas: cannons, confetti can, butterfly and its paths, pinwheel, flag,
/// scrollers, wheel, hot-air balloon, scroll strip, balloon row, and fireworks that hide once done.
/// </summary>
public static class Scenery
{
    /// <summary>Where butterfly paths 1 to 5 end, as ButterflyHandler expects; it starts at the last.</summary>
    public static readonly Vector3[] ButterflyEnds =
    {
        new Vector3(-0.3979797f, -0.157499f, -31.00325f),
        new Vector3(-1.120758f, 0.1857833f, -31.00325f),
        new Vector3(-1.687816f, 0.1025988f, -31.00325f),
        new Vector3(1.529057f, -0.1347445f, -31.00325f),
        new Vector3(-0.4667236f, -0.1132635f, -31.00325f),
    };

    public static void AddTo(CarnivalAreaGUI hub, GameObject canvas)
    {
        Make.Set(hub, "_Cannon", new[] { Cannon(canvas, "_Cannon0", -5), Cannon(canvas, "_Cannon1", 5) });

        IEConfettiCans can = Put<IEConfettiCans>(canvas, "ConfettiCan", -5, 1.5f);
        Make.Set(can, "animConfetti", Make.Add<Animator>(can.gameObject));
        Make.Set(can, "psBlast", Make.Particles(can.gameObject, "Confetti", 2f));

        ButterflyHandler fly = Make.Add<ButterflyHandler>(Make.Node(canvas, "Butterfly", ButterflyEnds[4]));
        Make.Set(Make.Set(fly, "animButterfly", Make.Add<Animator>(fly.gameObject)), "_Speed", 1.5f);
        for (int i = 0; i < 5; i++)
        {
            iTweenPath path = Put<iTweenPath>(canvas, "ButterFlyPath" + (i + 1), 0, 0);
            path.pathName = path.name;
            Vector3 from = ButterflyEnds[(i + 4) % 5], to = ButterflyEnds[i];
            path.nodes = new List<Vector3> { from, (from + to) / 2 + Vector3.up * 0.5f, to };
        }

        // 1.125: a spin ends a quarter turn on.
        PinWheelHandler wheel = Put<PinWheelHandler>(canvas, "PinWheel", 5, 1.5f);
        Make.Set(wheel, "UpCurve", Make.Curve(0, 0, 2, 1.125f));
        Make.Set(wheel, "DownCurve", Make.Curve(0, 0, 2, -1.125f));
        Make.Set(wheel, "psOne", Make.Particles(wheel.gameObject, "Sparks"));
        foreach (bool left in new[] { true, false })
        {
            PinWheelSegment segment = Put<PinWheelSegment>(wheel.gameObject, left ? "PinLeft" : "PinRight", left ? -0.3f : 0.3f, 0);
            Make.Set(Make.Set(segment, "isLeft", left), "parent", wheel);
        }

        FlagAnimControll flag = Make.Add<FlagAnimControll>(Put<Image>(canvas, "Flag", 0, 4).gameObject);
        flag._FlagSprit = Make.Sprites("flag", 3);
        flag._DelayTime = 0.25f;

        BGScroller clouds = Put<BGScroller>(canvas, "Clouds", -6, 4);
        clouds.scrollSpeed = 0.5f;
        clouds.tileSizeZ = 4;
        Make.Add<OffsetScroller>(Material(canvas, "Waterfall", 6, -3)).scrollSpeed = 0.1f;
        StripScroller lights = Make.Add<StripScroller>(Material(canvas, "LightStrip", 0, -4));
        lights.scrollSpeed = 1;
        lights.tileSizeZ = 0.5f;
        Put<StopRotating>(Put<RoatateWheel>(canvas, "FerrisWheel", -2, 2).gameObject, "Cabin", 0, 1);

        ParallaxScroll hills = Put<ParallaxScroll>(canvas, "Hills", 0, -3);
        Make.Set(hills, "sliderOffset", 0.5f);
        hills.tileSizeZ = 4;

        GameObject plane = Make.Node(canvas, "Plane", new Vector3(5, 3.5f, 0));
        TransformWithCurves fwd = Make.Add<TransformWithCurves>(plane);
        Make.Set(Make.Set(fwd, "mDuration", 30f), "mPositionXCurve", Make.Curve(0, 0, 1, -12));
        HotAirBalloonControll balloon = Make.Add<HotAirBalloonControll>(plane);
        balloon._FwdMovement = fwd;
        balloon._LeftInitPos = Make.Node(canvas, "PlaneStart", plane.transform.localPosition).transform;
        Make.Add<Collider2D>(plane);
        Put<Collider2D>(canvas, "Left Ball Bounds", -7, 3.5f).isTrigger = true;
        Put<Collider2D>(canvas, "Right Ball Bounds", 7, 3.5f).isTrigger = true;

        GameObject strip = Make.Node(canvas, "ScrollStrip");
        strip.GetComponent<RectTransform>().sizeDelta = new Vector2(2048, 768);
        ScrollrectInterface scroll = Make.Add<ScrollrectInterface>(strip);
        scroll.scrollbar = Make.Add<Scrollbar>(Make.Node(canvas, "Scrollbar"));
        Make.Set(hub, "scrollscript", scroll);
        ScrollSlide slide = Make.Add<ScrollSlide>(strip);
        slide.scrollbar = scroll.scrollbar;
        scroll.scrollbar.onValueChanged.AddListener(hills.OnChange);
        slide.ReferenceResolution = new Vector2(1024, 768);
        Make.Set(slide, "canvas", canvas);
        Make.Add<DragController>(hub.transform.Find("EventSystem").gameObject);

        BalloonRespawnControll row = Put<BalloonRespawnControll>(canvas, "Balloons", 0, 2.5f);
        Sprite[] sprites = Make.Sprites("balloon", 5);
        var images = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            images[i] = Put<Image>(row.gameObject, "Balloon" + i, i - 2, 0);
            images[i].sprite = sprites[i];
        }
        Make.Set(row, "_ObjBallonTransform", images);
        Make.Set(row, "BallonRef", images.Select(i => Make.Add<IEBalloon>(i.gameObject)).ToArray());
        Make.Set(row, "Ballons", sprites.ToList());

        ParticleSystem fireworks = Make.Particles(canvas, "Fireworks", 2f);
        fireworks.playOnAwake = true;
        Make.Add<CFX_AutoDestructShuriken>(fireworks.gameObject).OnlyDeactivate = true;
    }

    /// <summary>A cannon: a 1 s Animation, a collider and a "Blast" particle child.</summary>
    static GameObject Cannon(GameObject canvas, string name, float x)
    {
        CannonController cannon = Put<CannonController>(canvas, name, x, -1.5f);
        Make.Collider(cannon.gameObject, 0.5f);
        Make.Set(cannon, "CannonAnimation", Make.Add<Animation>(cannon.gameObject));
        Make.Set(cannon, "psBlast", Make.Particles(cannon.gameObject, "Blast"));
        return cannon.gameObject;
    }

    static T Put<T>(GameObject parent, string name, float x, float y) where T : Component
    {
        return Make.Add<T>(Make.Node(parent, name, new Vector3(x, y, 0)));
    }

    /// <summary>A child with a renderer and its own shared material.</summary>
    static GameObject Material(GameObject parent, string name, float x, float y)
    {
        MeshRenderer renderer = Put<MeshRenderer>(parent, name, x, y);
        renderer.sharedMaterial = new Material { name = name + "Mat" };
        return renderer.gameObject;
    }
}
