// The host's levels and prefabs: only the objects, names, tags, layers and components that the
// scripts look up. Sounds and clips are blank placeholders; there is no art.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every level and prefab from code. Register hands each factory to Engine under a level
/// name or a resource path, and Program calls it before loading the first level.
/// </summary>
public static class World
{
    /// <summary>
    /// Buttons go on GuiLayer, the wire rig on WireLayer, the player on PlayerLayer and each giant
    /// on TitanLayer; children made by Obj inherit their parent's layer.
    /// </summary>
    public const int GuiLayer = 8, WireLayer = 9, PlayerLayer = 10, TitanLayer = 12;
    /// <summary>
    /// Resource paths under "enemy/". The text after the last slash becomes the giant's object
    /// name, so "45", "lv2/45", "lv3/45" and "lv4/45" all build the same giant.
    /// </summary>
    public static readonly string[] Enemies = { "3", "4", "5", "6", "7", "9", "12", "13", "17", "20", "30", "45", "50", "70", "lv2/3", "lv2/45", "lv3/45", "lv4/45" };

    public static void Register()
    {
        // Wire pieces pass through each other and through the player. WireA and WireB get layer 9
        // from their parent object.
        Physics.IgnoreLayerCollision(WireLayer, WireLayer);
        Physics.IgnoreLayerCollision(WireLayer, PlayerLayer);
        // Title menu buttons Start, Online, Other and Exit stack down from (10, 12) in steps of 3,
        // so Start is the point Program taps first. A bare Title object sits at the camera.
        Engine.RegisterLevel("title", () => Menu("Start", "Online", "Other", "Exit").Add("Title"));
        // The first select page shows stages 1 to 24 with a GUI_lv2 page button; the second shows
        // 25 to 48 with GUI_lv1.
        Engine.RegisterLevel("selectLv", () => Stages(1, "GUI_lv2"));
        Engine.RegisterLevel("selectLv2", () => Stages(25, "GUI_lv1"));
        Engine.RegisterLevel("1", Battle);
        Engine.RegisterLevel("edit", Edit);
        // All four character paths build the same player.
        foreach (var p in new[] { "chara/Player", "chara/cony/Player", "chara/jan/Player", "chara/sasya/Player" })
            Engine.RegisterPrefab(p, Player);
        Engine.RegisterPrefab("other/Camera Relative Controls", Controls);
        // n is copied on each pass because a for loop shares one i across its lambdas. Capturing i
        // directly would make every Stage prefab build Stage7.
        for (int i = 1; i <= 6; i++) { int n = i; Engine.RegisterPrefab("stage/Stage" + n, () => Stage(n)); }
        foreach (var e in Enemies) { var kind = e.Split('/').Last(); Engine.RegisterPrefab("enemy/" + e, () => Giant(kind)); }
        Engine.RegisterPrefab("Block", () => Block("Block"));
        Engine.RegisterPrefab("BlockBile", () => Block("BlockBile"));
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are local to the parent. A child takes
    /// its parent's layer unless layer is 0 or more; -1 keeps it.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", int layer = -1)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) { g.transform.parent = parent.transform; g.layer = parent.layer; }
        if (layer >= 0) g.layer = layer;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Makes a child at the parent's origin, untagged and on the parent's layer, so paths such as
    /// Armature/Root can be built in one chain.
    /// </summary>
    public static GameObject Add(this GameObject parent, string name) => Obj(name, parent);

    /// <summary>
    /// size is the box's full extent along each axis, not its half.
    /// </summary>
    public static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        var b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(x, y, z);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// Each sound gets its own child object and a new clip named like it.
    /// </summary>
    public static AudioSource Sound(GameObject parent, string name)
    {
        var s = Obj(name, parent).AddComponent<AudioSource>();
        s.clip = new AudioClip { name = name };
        return s;
    }

    /// <summary>
    /// A touch target on GuiLayer, 10 units along z from its camera, 2 by 2 across and thin in
    /// depth. A ray cast forward from the camera plane at (x, y) hits it.
    /// </summary>
    static GameObject Button(GameObject parent, string name, float x, float y, string tag = "Untagged")
    {
        var b = Obj(name, parent, x, y, 10, tag, GuiLayer);
        Box(b, 2, 2, 0.2f);
        return b;
    }

    static GameObject Camera(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var c = Obj(name, parent, x, y, z, tag);
        c.AddComponent<Camera>();
        return c;
    }

    // A menu: a camera at the origin looking along z, with its buttons on layer 8 ten units ahead,
    // away from the screen's corner (0, 0), where the scripts aim while a finger is held.
    static GameObject Menu(params string[] buttons)
    {
        var cam = Camera("Main Camera", tag: "MainCamera");
        var select = Obj("SelectStage").AddComponent<SelectStage>();
        select.se_select = Sound(select.gameObject, "se_select");
        select.se_sa = Sound(select.gameObject, "se_sa");
        for (int i = 0; i < buttons.Length; i++) Button(cam, buttons[i], 10, 12 - 3 * i);
        return cam;
    }

    static void Stages(int first, string page)
    {
        var cam = Menu();
        Button(cam, page, 20, 3);
        // Each stage button is named by its number, tagged Bile and placed by StageX and StageY,
        // which Program also uses to aim its tap.
        for (int i = 0; i < 24; i++) Button(cam, (first + i).ToString(), StageX(first + i), StageY(first + i), "Bile");
    }

    /// <summary>
    /// Stages are laid out 6 per row and 24 per page. Stage 2 gives x = 1 * 3 + 2 = 5 and y 18.
    /// Stage 8 gives x 5 and y 18 - 1 * 3 = 15. Stage 25 wraps to (2, 18), the same spot as stage 1
    /// on the next page.
    /// </summary>
    public static float StageX(int stage) => 2 + (stage - 1) % 24 % 6 * 3;
    public static float StageY(int stage) => 18 - (stage - 1) % 24 / 6 * 3;

    /// <summary>
    /// This level holds only these five objects. The player, controls, stage and giants exist here
    /// only as registered prefabs.
    /// </summary>
    static void Battle()
    {
        Obj("BurnObj").AddComponent<BurnScript>();
        Obj("MyPhotonJoin").AddComponent<MyPhotonJoin>();
        // Untagged marks named like three of a stage's EnemyOutPoint children, which carry the
        // OutPoint tag instead.
        Obj("EnemyOutPoint2", null, 20, -1.5f, 20);
        Obj("EnemyOutPoint6", null, -20, -1.5f, 20);
        Obj("EnemyOutPoint9", null, 0, -1.5f, 40);
    }

    static void Edit()
    {
        // Point text sits at (4, 18). Below it is one row per stat from y 15 down in steps of 3,
        // life first, so Bt_life is at (16, 15) and Bt_wire at (16, 3), with Bt_ok at (16, 1).
        var cam = Camera("Main Camera", tag: "MainCamera");
        var custom = Obj("Customize").AddComponent<Customize>();
        custom.se_up = Sound(custom.gameObject, "se_up");
        custom.se_ng = Sound(custom.gameObject, "se_ng");
        Obj("Text_point", cam, 4, 18, 10, "Bile").AddComponent<TextMesh>();
        string[] stats = { "life", "attack", "speed", "jump", "wire" };
        for (int i = 0; i < stats.Length; i++)
        {
            Obj("Text_" + stats[i], cam, 4, 15 - 3 * i, 10, "Bile").AddComponent<TextMesh>();
            Obj("Point_" + stats[i], cam, 10, 15 - 3 * i, 10, "BileIn").AddComponent<TextMesh>();
            Button(cam, "Bt_" + stats[i], 16, 15 - 3 * i);
        }
        Button(cam, "Bt_ok", 16, 1);
    }

    public static GameObject Player()
    {
        // Stands at y -1.5. The character controller counts the feet as one unit lower, which is
        // exactly the -2.5 ground top that Stage builds.
        var p = Obj("Player", null, 0, -1.5f, 0, "Player", PlayerLayer);
        var cc2 = p.AddComponent<ConChara2>();
        cc2.adUnitId = "interstitial";
        p.AddComponent<CameraRelativeControl>();
        p.AddComponent<CharacterController>();
        p.AddComponent<PhotonView>();
        p.AddComponent<SyncChara>();
        Obj("Chara", p, tag: "Chara").AddComponent<Animation>();
        // Two trigger strike zones, half a unit to each side and 0.8 ahead.
        foreach (var (name, x) in new[] { ("AttackEriaR", 0.5f), ("AttackEriaL", -0.5f) })
        {
            var ae = Obj(name, p, x, 0, 0.8f, "AttackEria");
            Box(ae, 0.3f, 0.2f, 1, true);
            ae.AddComponent<ConPlayerAttack>().se_zangeki1 = Sound(ae, "se_zangeki1");
        }
        Obj("target", p, 0, 4, 15);
        var feet = Obj("Asimoto", p, 0, -1, 0);
        Box(feet, 0.8f, 0.4f, 0.8f, true);
        feet.AddComponent<PlayerAsimoto>();
        // Wire rig: two kinematic boxes on WireLayer, with a spring from WireA to WireB.
        // RittaiKidou and both wire sounds sit on WireB.
        var rig = Obj("wire", p, layer: WireLayer);
        var a = Obj("WireA", rig);
        var b = Obj("WireB", rig);
        foreach (var w in new[] { a, b })
        {
            Box(w, 0.5f, 0.5f, 0.5f);
            var rb = w.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            w.AddComponent<PhotonView>();
        }
        // a.rigidbody is the body added in the loop above; drag 6 applies to WireA only.
        a.rigidbody.drag = 6;
        var joint = a.AddComponent<SpringJoint>();
        joint.connectedBody = b.rigidbody;
        // Spring 50 and damper 10 replace the joint's defaults of 2 and 0.2.
        joint.spring = 50;
        joint.damper = 10;
        var kidou = b.AddComponent<RittaiKidou>();
        kidou.se_rittai = Sound(b, "se_rittai");
        kidou.se_return = Sound(b, "se_return");
        b.AddComponent<SyncWire>();
        return p;
    }

    /// <summary>
    /// The GUI camera sits 1000 units below the origin, far from the ground box at y -3.
    /// </summary>
    public static Vector3 GuiCamera => new Vector3(0, -1000, 0);

    public static GameObject Controls()
    {
        var root = Obj("Camera Relative Controls");
        var pivot = Obj("CameraPivot", root);
        pivot.AddComponent<FollowTransform>();
        Camera("Camera", pivot, 0, 3, -8).AddComponent<ZoomCamera>();
        // Tagged MainCamera, so Camera.main returns it when it is the first enabled camera with
        // that tag. A touch at (4, 3) becomes a ray from (4, -997, 0) along z, which hits GUI_Jump
        // at (4, -997, 10).
        var gui = Camera("GUI Camera", root, GuiCamera.x, GuiCamera.y, GuiCamera.z, "MainCamera");
        // CameraRelativeControl reads how far each pad has moved from its rest position and uses
        // that as move and turn input.
        Button(gui, "GUI_Con", -10, -5).AddComponent<PosReset>();
        Button(gui, "GUI_CameraRot", 10, -5).AddComponent<PosReset>();
        Button(gui, "GUI_Jump", 4, 3);
        Button(gui, "GUI_Action", 8, 3);
        Button(gui, "GUI_Attack", 4, -1);
        Obj("GUI_Life", gui, -10, 6, 10).AddComponent<TextMesh>();
        // Fully transparent black object one unit ahead of the GUI camera.
        Obj("Black", gui, 0, 0, 1).AddComponent<Renderer>().sharedMaterial = new Material { color = new Color(0, 0, 0, 0) };
        Obj("wire2", root).Add("line");
        return root;
    }

    public static GameObject Stage(int n)
    {
        var stage = Obj("Stage" + n);
        // Ground is 400 by 400 around z 100, with its top at -2.5.
        Box(Obj("Ground", stage, 0, -3, 100), 400, 1, 400);
        for (int i = 0; i < 4; i++)
            Box(Obj("Bile" + i, stage, i % 2 == 0 ? -40 : 40, 7.5f, i < 2 ? 60 : 140, "Bile"), 10, 20, 10);
        for (int i = 1; i <= 9; i++)
            Obj("EnemyOutPoint" + i, stage, (i - 5) * 15, 5, 60 + (i % 3) * 20, "OutPoint");
        return stage;
    }

    // A giant stands on its feet at its origin; its kind is the prefab's name, as ConTitan reads it.
    public static GameObject Giant(string kind)
    {
        // The root holds a trigger 30 units on a side and a body with gravity off.
        var t = Obj(kind, null, 0, 10, 0, "Enemy", TitanLayer);
        t.AddComponent<ConTitan>();
        t.AddComponent<Animation>();
        t.AddComponent<Rigidbody>().useGravity = false;
        Box(t, 30, 30, 30, true);
        // The solid body box hangs under Armature/Root three units up, inside a larger BodyAE
        // trigger.
        var body = Obj("Body_upr1", t.Add("Armature").Add("Root"), 0, 3, 0, "TitanBody");
        Box(body, 2, 4, 1.5f);
        body.Add("Mesh").AddComponent<SkinnedMeshRenderer>();
        var bodyAE = Obj("BodyAE", body);
        Box(bodyAE, 3, 4, 3, true);
        bodyAE.AddComponent<TitanBodyAE>().se_damage = Sound(bodyAE, "se_damage");
        var head = Obj("Head", t, 0, 5.5f, 0);
        head.AddComponent<ConTitanHead>();
        var headAE = Obj("HeadAE", head, 0, 0, 0.5f);
        Box(headAE, 1.5f, 1.5f, 1.5f, true);
        headAE.AddComponent<TitanHeadAE>().se_eat = Sound(headAE, "se_eat");
        Box(Obj("HeadTaceEria", t, 0, 3, 0), 20, 10, 20, true).gameObject.AddComponent<HeadTaceEria>();
        var week = Obj("Week", t, 0, 4, -1);
        Box(week, 4, 4, 4, true);
        var w = week.AddComponent<ConTitanWeek>();
        w.se_zangeki2 = Sound(week, "se_zangeki2");
        w.se_tDown = Sound(week, "se_tDown");
        var hand = Obj("Hand", t, 1.5f, 3, 1);
        Box(hand, 1, 0.5f, 0.5f, true);
        hand.AddComponent<ConTitanHand>().traceFlg = true;
        hand.AddComponent<ConTitanHold>().se_hold = Sound(hand, "se_hold");
        var foot = Obj("Foot", t, 0, 0.5f, 1);
        Box(foot, 1.5f, 1, 2, true);
        foot.AddComponent<TitanfootAE>().se_damage = Sound(foot, "se_damage");
        // Five attack zones, each a trigger with its own script: AE close in, AElong from z 3 to
        // 13, AEund low, and AEmid and AEupr higher up.
        Box(Obj("AE", t, 0, 1, 1.5f), 4, 2, 4, true).gameObject.AddComponent<ConTitanAE>();
        Box(Obj("AElong", t, 0, 1, 8), 3, 2, 10, true).gameObject.AddComponent<ConTitanAElong>();
        Box(Obj("AEmid", t, 0, 3, 2), 4, 2, 3, true).gameObject.AddComponent<ConTitanAEmid>();
        Box(Obj("AEund", t, 0, 0.5f, 2.5f), 3, 1, 2, true).gameObject.AddComponent<ConTitanAEund>();
        Box(Obj("AEupr", t, 0, 5, 2), 4, 2, 3, true).gameObject.AddComponent<ConTitanAEupr>();
        Box(Obj("Wark", t, 0, 3, 0), 3, 6, 3, true).gameObject.AddComponent<ConTitanWark>();
        Obj("Asimoto", t, 0, -0.5f, 0).AddComponent<TitanAsimoto>();
        return t;
    }

    /// <summary>
    /// A one-unit cube with a body of drag 1 and WallPiece and ThisDestroy scripts, each given its
    /// own sound.
    /// </summary>
    static GameObject Block(string name)
    {
        var b = Obj(name);
        Box(b, 1, 1, 1);
        b.AddComponent<Rigidbody>().drag = 1;
        b.AddComponent<WallPiece>().se_damage = Sound(b, "se_damage");
        b.AddComponent<ThisDestroy>().se_destroy = Sound(b, "se_destroy");
        return b;
    }
}
