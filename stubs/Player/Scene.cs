// Stand-in for the Unity player's part: builds the objects that the game's scene and prefabs hold (the
// scene file is not written), with the scripts' public fields set and the buttons wired to their handlers.
// The screen is 720x1280; the canvas sits at its centre so that a UI object's position is in pixels.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scene
{
    internal static void build()
    {
        GameObject cameraObject = obj("Main Camera", null, 0.0f, -2.75f);
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>().orthographicSize = 3.565213f;
        cameraController cameraScript = cameraObject.AddComponent<cameraController>();

        backgroundController background = obj("background", null).AddComponent<backgroundController>();

        // A block is one BLOCK_HEIGHT high and 2 wide; the side triggers stand out 0.2 past its edges
        // and stay 0.3 below its top, so that a landing does not touch them.
        GameObject blockPrefab = prefab("block");
        blockPrefab.tag = "block";
        blockPrefab.AddComponent<SpriteRenderer>();
        blockPrefab.AddComponent<Rigidbody2D>().gravityScale = 0.0f;
        box(blockPrefab, 2.0f, GLOBAL.BLOCK_HEIGHT, 0.0f, false);
        obj("block_light", blockPrefab).AddComponent<SpriteRenderer>();
        foreach (bool left in new[] { true, false })
        {
            GameObject side = obj(left ? "check_left" : "check_right", blockPrefab, left ? -1.05f : 1.05f, -0.1f);
            box(side, 0.3f, GLOBAL.BLOCK_HEIGHT - 0.4f, 0.0f, true);
            side.AddComponent<blockCheckPoint>()._bLeft = left;
        }
        blockPrefab.AddComponent<block>();

        GameObject flyerPrefab = prefab("flyer");
        flyerPrefab.AddComponent<SpriteRenderer>();
        flyerPrefab.AddComponent<flyer>();

        GameObject linePrefab = prefab("line");
        linePrefab.AddComponent<line>()._textTitle = obj("title", linePrefab).AddComponent<Text>();

        blockSpawn spawn = obj("spawn", null).AddComponent<blockSpawn>();
        spawn._block = blockPrefab;
        spawn._flyer = flyerPrefab;
        spawn._line = linePrefab;

        // The ground's top is the bottom of block row 1, where the role stands.
        box(obj("ground", null, 0.0f, -GLOBAL.BLOCK_HEIGHT), 20.0f, GLOBAL.BLOCK_HEIGHT, 0.0f, false);

        GameObject roleObject = obj("role", null);
        roleObject.AddComponent<SpriteRenderer>();
        Rigidbody2D roleBody = roleObject.AddComponent<Rigidbody2D>();
        roleBody.gravityScale = 0.0f;
        roleBody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        box(roleObject, 0.8f, GLOBAL.BLOCK_HEIGHT, 0.0f, false);
        role roleScript = roleObject.AddComponent<role>();
        roleScript._objEyes = obj("eyes", roleObject, 0.0f, 0.2f);
        roleScript._objEyes.AddComponent<SpriteRenderer>();

        GameObject audioObject = obj("audio", null);
        audioObject.AddComponent<AudioSource>();
        audioManager audio = audioObject.AddComponent<audioManager>();

        achievementManager achievement = obj("achievement", null).AddComponent<achievementManager>();

        effectManager effects = obj("effects", null).AddComponent<effectManager>();
        effects._aureole = prefab("aureole");
        effects._aureole.AddComponent<SpriteRenderer>();
        effects._aureole.AddComponent<effect_aureole>();
        effects._spark = prefab("spark");
        effects._spark.AddComponent<ParticleSystem>();
        effects._spark.AddComponent<effect_spark>();
        effects._jumpdown = prefab("jumpdown");
        effects._jumpdown.AddComponent<Animator>().length = 0.5f;
        effects._jumpdown.AddComponent<effect_jumpdown>();
        effects._win = prefab("win");
        effects._win.AddComponent<ParticleSystem>();
        effects._win.AddComponent<effect_spark>();

        GameObject tipPrefab = prefab("tip");
        tipPrefab.AddComponent<SpriteRenderer>();
        tipPrefab.AddComponent<Rigidbody2D>().gravityScale = 0.0f;
        tipPrefab.AddComponent<tipNum>();
        GameObject tips = obj("tips", null);
        tipManager tip = tips.AddComponent<tipManager>();
        tip._preTipNum = tipPrefab;
        tip._objTarget = tips;

        obj("umeng", null).AddComponent<Umeng.UmengManager>();

        GameObject canvas = obj("Canvas", null, 360.0f, 640.0f);

        dlgLogin login = dialog<dlgLogin>("dlgLogin", canvas);
        login._imgShadow = image("imgShadow", login.gameObject, 0.0f, 0.0f);
        login._imgLogo = image("imgLogo", login.gameObject, 0.0f, 300.0f);
        login._textBestScore = text("textBestScore", login.gameObject, 0.0f, 150.0f);
        login._btnStartGame = button("btnStartGame", login.gameObject, 0.0f, -100.0f, login.onBtnStart);
        login._btnMission = button("btnMission", login.gameObject, 0.0f, -250.0f, login.onBtnChooseMission);
        login._btnCharacter = button("btnCharacter", login.gameObject, -200.0f, -450.0f, login.onBtnCharacter);
        login._btnSound = button("btnSound", login.gameObject, 200.0f, -450.0f, login.onBtnSound);
        login._imgDot = image("imgDot", login.gameObject, -150.0f, -400.0f);
        login._imgDot.gameObject.SetActive(false);

        dlgGame game = dialog<dlgGame>("dlgGame", canvas);
        game._textScore = text("textScore", game.gameObject, 0.0f, 500.0f);

        dlgMission mission = dialog<dlgMission>("dlgMission", canvas);
        mission._btnBack = button("btnBack", mission.gameObject, -300.0f, 560.0f, mission.onBtnBack).gameObject;

        dlgChooseRole chooseRole = dialog<dlgChooseRole>("dlgChooseRole", canvas);
        chooseRole._scroll = scroll(obj("scroll", chooseRole.gameObject));
        button("btnBack", chooseRole.gameObject, -300.0f, 560.0f, chooseRole.onBtnBack);
        GameObject roleCellPrefab = prefab("roleCell");
        roleCell cell = roleCellPrefab.AddComponent<roleCell>();
        cell._btnRole = button("btnRole", roleCellPrefab, 0.0f, 0.0f, null);
        cell._imgRole = image("imgRole", cell._btnRole.gameObject, 0.0f, 0.0f);
        cell._btnDetail = button("btnDetail", roleCellPrefab, 60.0f, -60.0f, cell.onBtnDetail);
        cell._imgDetail = image("imgDetail", roleCellPrefab, 0.0f, 0.0f);
        cell._textCondition = text("textCondition", cell._imgDetail.gameObject, 0.0f, 20.0f);
        cell._textConditionValue = text("textConditionValue", cell._imgDetail.gameObject, 0.0f, -20.0f);
        cell._btnOK = button("btnOK", cell._imgDetail.gameObject, 0.0f, -60.0f, cell.onBtnOK);
        chooseRole._preRoleCell = roleCellPrefab;

        dlgChooseMission chooseMission = dialog<dlgChooseMission>("dlgChooseMission", canvas);
        chooseMission._imgTitle = image("imgTitle", chooseMission.gameObject, 0.0f, 450.0f);
        chooseMission._objPageDot = obj("pageDot", chooseMission.gameObject, 0.0f, -450.0f);
        chooseMission._btnArrowLeft = button("btnArrowLeft", chooseMission.gameObject, -320.0f, 0.0f, chooseMission.onBtnArrowLeft);
        chooseMission._btnArrowRight = button("btnArrowRight", chooseMission.gameObject, 320.0f, 0.0f, chooseMission.onBtnArrowRight);
        button("btnBack", chooseMission.gameObject, -300.0f, 560.0f, chooseMission.onBtnBack);
        chooseMission._preScroll = scroll(prefab("page"));
        GameObject taskCellPrefab = prefab("taskCell");
        taskCell task = taskCellPrefab.AddComponent<taskCell>();
        task._textNum = text("textNum", taskCellPrefab, 0.0f, 0.0f);
        task._imgPass = image("imgPass", taskCellPrefab, 40.0f, 40.0f);
        task._btnSelected = button("btnSelected", taskCellPrefab, 0.0f, 0.0f, task.onBtnSelected);
        chooseMission._preCell = taskCellPrefab;
        GameObject dotPrefab = prefab("dot");
        chooseMission._preDot = dotPrefab.AddComponent<Image>();
        dotPrefab.AddComponent<imgDot>();

        dlgRate rate = dialog<dlgRate>("dlgRate", canvas);
        rate._objBg = image("imgBg", rate.gameObject, 0.0f, 0.0f).gameObject;
        button("btnRate", rate._objBg, 0.0f, -100.0f, rate.onRate);
        button("btnClose", rate._objBg, 0.0f, -250.0f, rate.onClose);

        // Last, so that its Awake finds every other script awake.
        gameController controller = obj("gameController", null).AddComponent<gameController>();
        controller._role = roleScript;
        controller._spawn = spawn;
        controller._camera = cameraScript;
        controller._background = background;
        controller._audioManager = audio;
        controller._achievementManager = achievement;
        controller._effectManager = effects;
        controller._tipManager = tip;
        controller._canvas_DlgLogin = login.gameObject;
        controller._canvas_DlgGame = game.gameObject;
        controller._canvas_DlgMission = mission.gameObject;
        controller._canvas_DlgChooseRole = chooseRole.gameObject;
        controller._canvas_DlgChooseMission = chooseMission.gameObject;
        controller._canvas_DlgRate = rate.gameObject;
    }

    static GameObject obj(string name, GameObject parent, float x = 0.0f, float y = 0.0f)
    {
        GameObject created = new GameObject(name);
        if (parent != null)
            created.transform.SetParent(parent.transform);
        created.transform.localPosition = new Vector3(x, y, 0.0f);
        return created;
    }

    static GameObject prefab(string name)
    {
        GameObject created = obj(name, null);
        Engine.prefab(created);
        return created;
    }

    static void box(GameObject target, float width, float height, float offsetY, bool trigger)
    {
        BoxCollider2D collider = target.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.offset = new Vector2(0.0f, offsetY);
        collider.isTrigger = trigger;
    }

    // Dialogs start hidden: the game shows them.
    static T dialog<T>(string name, GameObject canvas) where T : MonoBehaviour
    {
        GameObject created = obj(name, canvas);
        created.SetActive(false);
        return created.AddComponent<T>();
    }

    static Image image(string name, GameObject parent, float x, float y)
    {
        return obj(name, parent, x, y).AddComponent<Image>();
    }

    static Text text(string name, GameObject parent, float x, float y)
    {
        return obj(name, parent, x, y).AddComponent<Text>();
    }

    static Button button(string name, GameObject parent, float x, float y, UnityAction onClick)
    {
        GameObject created = obj(name, parent, x, y);
        created.AddComponent<Image>();
        Button added = created.AddComponent<Button>();
        if (onClick != null)
            added.onClick.AddListener(onClick);
        return added;
    }

    static ScrollRect scroll(GameObject target)
    {
        ScrollRect added = target.AddComponent<ScrollRect>();
        added.content = (RectTransform)new GameObject("content", typeof(RectTransform)).transform;
        added.content.SetParent(added.transform);
        added.content.localPosition = Vector3.zero;
        GridLayoutGroup grid = added.content.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(200.0f, 200.0f);
        grid.constraintCount = 3;
        return added;
    }
}
