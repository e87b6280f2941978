/*
 * Sets up in code what the game's scenes and prefabs hold. Register gives EngineHost a builder for
 * each scene name and prefab path, sets the lengths of wired arrays, and tells Host which button
 * object a tagged click presses. BuildBoot then builds the Game object with its children and loads
 * the logo scene. Host calls Register before BuildBoot, so the LogoScene builder exists when
 * BuildBoot loads it. Scene and Prefab register plain builders, while Layer and Unit add what a
 * built layer or unit needs beyond its script.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes and prefabs hold (the Unity assets that are not written here): the scripts of each scene
/// that SceneMgr loads, and of each prefab that the scripts load from Resources.
/// </summary>
public static class GameRegistry
{
    /// <summary>
    /// Host.ButtonObjects entries are set by indexer, so calling Register again replaces them
    /// rather than throwing on duplicate keys.
    /// </summary>
    public static void Register()
    {
        // 场景
        Scene("LogoScene", typeof(LogoScene));
        Scene("MainScene", typeof(MainScene));
        Scene("HeroScene", typeof(HeroScene));
        Scene("StartScene", typeof(StartScene));
        // 移除卡牌的按钮和价格在removeObj下
        EngineHost.RegisterScene("ShopScene", () =>
        {
            // The reparenting comes after AddComponent, because prive_text and removeObj are
            // reached through the new script's fields.
            ShopScene shop = new GameObject("ShopScene").AddComponent<ShopScene>();
            shop.prive_text.transform.SetParent(shop.removeObj.transform);
        });
        Scene("FireScene", typeof(FireScene));
        Scene("EventScene", typeof(EventScene));
        Scene("BoxScene", typeof(BoxScene));
        EngineHost.RegisterScene("BattleScene", BuildBattleScene);

        // 窗口
        foreach (eLayerTag tag in Enum.GetValues(typeof(eLayerTag)))
        {
            // Only tags whose name matches a type in Game's assembly get a prefab;
            // Assembly.GetType needs the full name, so tag EventLayer finds type EventLayer and
            // registers path "layer/EventLayer".
            Type script = typeof(Game).Assembly.GetType(tag.ToString());
            if (script == null) continue;
            // A per-iteration copy for the second delegate, whose cast throws InvalidCastException
            // unless the matched type derives from BaseLayer.
            eLayerTag layerTag = tag;
            EngineHost.RegisterPrefab("layer/" + tag, () => Layer(EngineHost.NewPrefabObject(tag.ToString(), script)),
                go => ((BaseLayer)go.GetComponent(script)).layerTag = layerTag);
        }

        // 单元
        Prefab("ui/cell/price_text", typeof(Text));
        // With no script types, Prefab registers a builder for a bare object named after the last
        // path segment.
        Prefab("ui/cell/cardItem");
        Prefab("ui/cell/Cell_sellOut");
        Prefab("ui/cell/buffInfo_cell", typeof(BuffInfoCell));
        Prefab("ui/cell/Cell_Card", typeof(CellCard));
        // 飘字的两段动画（伤害、护甲用fight_text_1，恢复用fight_text_11），播完时调用FightText.OnAniEnd
        EngineHost.RegisterPrefab("ui/cell/fight_text", () => EngineHost.NewPrefabObject("fight_text", typeof(FightText)), go =>
        {
            // One DOTweenAnimation per id; DORestartById(id) restarts only the matching one, and
            // its one-second tween then invokes that component's onComplete.
            foreach (string id in new[] { "fight_text_1", "fight_text_11" })
            {
                DG.Tweening.DOTweenAnimation animation = go.AddComponent<DG.Tweening.DOTweenAnimation>();
                animation.id = id;
                animation.onComplete.AddListener(go.GetComponent<FightText>().OnAniEnd);
            }
        });
        Prefab("ui/cell/equip_cell", typeof(EquipCell));
        Prefab("ui/cell/buff_cell", typeof(BuffCell));
        EngineHost.RegisterPrefab("ui/cell/ChooseEquipCell", () =>
        {
            GameObject cell = EngineHost.NewPrefabObject("ChooseEquipCell", typeof(ChooseEquipCell));
            // Host.Show skips text under a CanvasGroup at alpha 0, so fading group to 0 also drops
            // the cell from show.
            cell.GetComponent<ChooseEquipCell>().group = cell.AddComponent<CanvasGroup>();   // 格子自己的CanvasGroup
            return cell;
        });
        Prefab("ui/cell/Cell_SmallLine", typeof(Image));
        Prefab("ui/cell/Cell_MapNode", typeof(CellMapNode));
        Prefab("ui/cell/Cell_MapLine", typeof(CellMapLine));
        Prefab("ui/normal/cardBack", typeof(Image));
        // 单位的UI（血条、意图、buff）自己的CanvasGroup，沉睡、死亡时淡出
        EngineHost.RegisterPrefab("heroUnitObj", () => Unit(EngineHost.NewPrefabObject("heroUnitObj", typeof(HeroUnit))),
            go => go.GetComponent<HeroUnit>().isHero = true);
        // The enemy builder shares Unit() with the hero but has no second delegate, so isHero is
        // set only for heroUnitObj.
        EngineHost.RegisterPrefab("enemyUnitObj", () => Unit(EngineHost.NewPrefabObject("enemyUnitObj", typeof(EnemyUnit))));
        Prefab("actAni/hitEffect", typeof(HitEffect));
        Prefab("actAni/buff_ani", typeof(BuffAni));
        Prefab("actAni/defence_ani_1", typeof(ActAnimation));
        EngineHost.RegisterPrefab("ui/cell/PlayCard", () =>
        {
            GameObject card = EngineHost.NewPrefabObject("PlayCard", typeof(PlayCard));
            // The touch child gets the tag "card" and a fixed-size BoxCollider2D; Host.Play
            // presses and drags from the card's own position.
            GameObject touch = card.transform.FindChild("touch").gameObject;
            touch.tag = "card";
            touch.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 6f);
            return card;
        });

        // 检视面板里数组的长度
        EngineHost.SetWireCount(typeof(ChooseEquipCell), "infoBoardArray", 3);
        EngineHost.SetWireCount(typeof(ChooseEquipCell), "infoTextArray", 3);
        EngineHost.SetWireCount(typeof(CellCard), "infoBoardArray", 3);
        EngineHost.SetWireCount(typeof(CellCard), "infoTextArray", 3);
        EngineHost.SetWireCount(typeof(PlayCard), "infoBoardArray", 3);
        EngineHost.SetWireCount(typeof(PlayCard), "infoTextArray", 3);
        EngineHost.SetWireCount(typeof(EquipInfo), "infoBoardArray", 3);
        EngineHost.SetWireCount(typeof(EquipInfo), "infoTextArray", 3);
        EngineHost.SetWireCount(typeof(CardBookLayer), "buttonList", 4);
        EngineHost.SetWireCount(typeof(EquipBookLayer), "buttonList", 4);
        EngineHost.SetWireCount(typeof(EventLayer), "textArray", 3);
        EngineHost.SetWireCount(typeof(EventLayer), "choosBtArray", 3);
        EngineHost.SetWireCount(typeof(AwardListLayer), "itemList", 6);

        // 没有以TAG命名的字段时，带TAG的点击按下的按钮
        Host.ButtonObjects["EventLayer.ChooseOne"] = layer => ((EventLayer)layer).choosBtArray[0].gameObject;
        // Keys are "ScriptName.Tag" as Host.ButtonObject builds them: "click EventLayer ChooseTwo"
        // presses choosBtArray[1], and Host.Click refuses it if that object is inactive or not
        // interactable.
        Host.ButtonObjects["EventLayer.ChooseTwo"] = layer => ((EventLayer)layer).choosBtArray[1].gameObject;
        Host.ButtonObjects["EventLayer.ChooseThree"] = layer => ((EventLayer)layer).choosBtArray[2].gameObject;
        // The field search in Host.ButtonObject would pair restart_Bt only with the tag restart,
        // so tag info needs this entry.
        Host.ButtonObjects["MainScene.info"] = scene => ((MainScene)scene).restart_Bt.gameObject;
        // The sure button is looked up under selectCardMode each time the click runs;
        // BuildBattleScene hides selectCardMode, so Host.Click refuses this click until it is
        // shown.
        Host.ButtonObjects["HeroCardControl.sure"] = control => ((HeroCardControl)control).selectCardMode.transform.FindChild("sure_bt").gameObject;
    }

    /// <summary>What a layer prefab holds beyond its wired fields.</summary>
    static GameObject Layer(GameObject layer)
    {
        // 事件的选项按钮：鼠标移入/移出时发出第几个选项
        EventLayer eventLayer = layer.GetComponent<EventLayer>();
        // The eventLayer != null test ends the loop at once for other layers; the choice buttons
        // get TouchCell indexes 0, 1 and 2.
        for (int i = 0; eventLayer != null && i < eventLayer.choosBtArray.Length; i++)
        {
            eventLayer.choosBtArray[i].gameObject.AddComponent<TouchCell>().index = i;
        }
        // 图鉴的卡牌、装备在滚动视图的content下
        CardBookLayer cardBook = layer.GetComponent<CardBookLayer>();
        // Under content, the board moves when Host.Scroll shifts the layer's public content field.
        if (cardBook != null) cardBook.board_img.transform.SetParent(cardBook.content.transform);
        EquipBookLayer equipBook = layer.GetComponent<EquipBookLayer>();
        if (equipBook != null) equipBook.board_img.transform.SetParent(equipBook.content.transform);
        return layer;
    }

    /// <summary>
    /// Each scene builder makes a fresh GameObject named like the scene and adds the one script.
    /// </summary>
    static void Scene(string name, Type script)
    {
        EngineHost.RegisterScene(name, () => new GameObject(name).AddComponent(script));
    }

    /// <summary>
    /// Shared by the hero and enemy builders; GetComponent&lt;BattleUnit&gt;() requires HeroUnit
    /// and EnemyUnit to be BattleUnits. At alpha 0 the texts under uiInfo drop out of Host.Show.
    /// </summary>
    static GameObject Unit(GameObject unit)
    {
        UnitUiInfo uiInfo = unit.GetComponent<BattleUnit>().uiInfo;
        uiInfo.canvasGroup = uiInfo.gameObject.AddComponent<CanvasGroup>();
        return unit;
    }

    static void Prefab(string path, params Type[] scripts)
    {
        // "ui/cell/Cell_Card" gives "Cell_Card"; a path without '/' makes LastIndexOf return -1,
        // so the whole path is the name.
        string name = path.Substring(path.LastIndexOf('/') + 1);
        EngineHost.RegisterPrefab(path, () => EngineHost.NewPrefabObject(name, scripts));
    }

    static void BuildBattleScene()
    {
        GameObject root = new GameObject("BattleScene");
        // The root stays inactive while BattleScene is added and its parts adjusted; as in Unity,
        // the scripts are woken on activation at the end, after the setup is complete.
        root.SetActive(false);
        BattleScene scene = root.AddComponent<BattleScene>();
        scene.unitRoot.transform.FindChild("heroPos").transform.position = new Vector3(-3f, -0.5f, 0f);
        HeroCardControl control = scene.heroCardControl;
        control.cellGetCard.gameObject.AddComponent<CellGetCard>();
        control.cellDropCard.gameObject.AddComponent<CellDropCard>();
        control.cellEnergyBall.gameObject.AddComponent<CellEnergyBall>();
        control.cellActionEnd.gameObject.AddComponent<CellActionEnd>();
        control.selectCardMode.SetActive(false);   // 选牌时才显示
        root.SetActive(true);
    }

    /// <summary>The first scene: the Game object with what lives under it for the whole run, then the logo.</summary>
    public static void BuildBoot()
    {
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        Child(game, "Main Camera", typeof(Camera)).tag = "MainCamera";
        // 画布在LayerRoot上：窗口随它缩放
        LayerRoot layerRoot = Child(game, "LayerRoot", typeof(LayerRoot)).GetComponent<LayerRoot>();
        // The wired canvas object is destroyed and a Canvas is made on LayerRoot itself, and
        // theCanvas is pointed at the new one so code reading the field finds it.
        UnityEngine.Object.Destroy(layerRoot.theCanvas.gameObject);
        layerRoot.theCanvas = layerRoot.gameObject.AddComponent<Canvas>();
        Child(game, "TopUi", typeof(TopUi));
        Child(game, "TipsCell", typeof(TipsCell));
        // Child adds scripts in the listed order, so Fade's object has its Image before Fade.
        Child(game, "Fade", typeof(Image), typeof(Fade));
        Child(game, "GMcontrol", typeof(GMcontrol));
        Child(game, "MusicMgr", typeof(MusicMgr));
        UnityEngine.SceneManagement.SceneManager.LoadScene("LogoScene");
    }

    /// <summary>
    /// Creates a named object under parent and adds each script in order; with no types the object
    /// stays bare.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] scripts)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        foreach (Type script in scripts) go.AddComponent(script);
        return go;
    }
}
