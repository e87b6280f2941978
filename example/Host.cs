/*
 * Drives the game from typed commands. The constructor resets the engine, empties the static
 * tables, registers scenes and prefabs and boots; Run then turns each line into a click, a card
 * drag, a pointer move, a scroll, a wait or a screen dump. Time moves only through Frames, which
 * steps EngineHost by FrameStep, and Settle adds frames after clicks and plays until a battle is
 * back on the hero's turn. Targets are found by script name in draw order, so the last match is
 * the topmost. Between commands the host keeps the pointed object and the static ButtonObjects
 * table that GameRegistry fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The console host: does what the Unity player does. Boots the first scene (the Game object and what is under it),
/// runs frames, turns typed commands into clicks and drags, and prints what the screen shows.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame is 1/30 s: Wait(1) runs 30 steps.
    /// </summary>
    public const float FrameStep = 1f / 30f;
    public const float SettleSeconds = 3f;
    /// <summary>
    /// Caps the extra battle frames in Settle at 30 / FrameStep, about 900 steps.
    /// </summary>
    public const float MaxBattleSettleSeconds = 30f;

    readonly TextWriter output;

    public bool Quit { get { return EngineHost.QuitRequested; } }

    public Host(string saveDir, TextWriter output = null, int seed = 1)
    {
        this.output = output ?? Console.Out;
        // Reset comes first so a second Host in the same process starts from an empty engine.
        EngineHost.Reset();
        Directory.CreateDirectory(saveDir);
        EngineHost.PersistentDataPath = saveDir;
        EngineHost.CameraCanvasScale = 1f / ConfigData.UNIT_RATIO;
        // A fixed seed, 1 by default, gives every host the same starting random state.
        UnityEngine.Random.InitState(seed);
        // 每次启动都是新的进程：表格重新读入
        foreach (FieldInfo table in typeof(TableData).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            ((System.Collections.IDictionary)table.GetValue(null)).Clear();
        }
        // Register precedes BuildBoot, whose LoadScene needs the LogoScene builder; the 3 s wait
        // lets the boot run before the first command.
        GameRegistry.Register();
        GameRegistry.BuildBoot();
        Wait(SettleSeconds);
    }

    public void Frames(int count)
    {
        // Stops early on Quit, skipping the remaining frames.
        for (int i = 0; i < count && !Quit; i++)
        {
            EngineHost.Step(FrameStep);
        }
    }

    public void Wait(float seconds)
    {
        // Ceiling rounds a part frame up: 0.05 s is 1.5 frames and runs 2. Zero or negative time
        // gives a count of 0 or less, so no frame runs.
        Frames((int)Math.Ceiling(seconds / FrameStep));
    }

    /// <summary>
    /// The frames after a click or a play: SettleSeconds, then, in a battle, on until the hero may play again (its turn,
    /// every act done) or the battle has ended, for at most MaxBattleSettleSeconds more.
    /// </summary>
    public void Settle()
    {
        // Always runs the full 3 s first, then single frames until BattleSettled holds, Quit is
        // set or about 900 frames pass; outside a battle BattleSettled is true at once.
        Wait(SettleSeconds);
        for (int i = 0; i < MaxBattleSettleSeconds / FrameStep && !Quit && !BattleSettled(); i++)
        {
            EngineHost.Step(FrameStep);
        }
    }

    static bool BattleSettled()
    {
        BattleScene battle = Game.battleScene;
        // Counts as settled when there is no battle: the active scene is not BattleScene, the
        // battle object is missing or destroyed (Unity's bool operator), or isFinishRoom is
        // nonzero.
        if (EngineHost.ActiveSceneName != "BattleScene" || battle == null || !battle || Game.heroData.isFinishRoom != 0) return true;
        // After the battle ends, waits until its end sequence reaches battleEndFinish.
        if (battle.BattleEnd != 0) return battle.state == eStageType.battleEndFinish;
        // Otherwise settled only once the hero's play phase has begun and no action is running or
        // queued.
        return battle.state == eStageType.PlayCardStart && battle.actionCount == 0 && battle.actionList.Count == 0;
    }

    /// <summary>Runs one typed command; false once the game has ended.</summary>
    public bool Run(string line)
    {
        // Empty entries are dropped, so repeated spaces or tabs between words change nothing and a
        // blank line runs no command.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return !Quit;
        switch (words[0])
        {
            case "click":
                if (words.Length < 2) { Say("usage: click NAME[#N] [TAG]"); break; }
                // Settle runs even when Click reports a failure.
                Click(words[1], words.Length > 2 ? words[2] : null);
                Settle();
                break;
            case "play":
                if (words.Length < 3) { Say("usage: play CARD TARGET"); break; }
                Play(words[1], words[2]);
                Settle();
                break;
            case "point":
                // point with no name only moves the pointer off the object it was on.
                Point(words.Length > 1 ? words[1] : null);
                Wait(SettleSeconds);
                break;
            case "scroll":
                if (words.Length < 2) { Say("usage: scroll DY"); break; }
                // Invariant culture always reads '.' as the decimal point; text that is not a
                // number makes float.Parse throw FormatException out of Run.
                Scroll(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                Wait(SettleSeconds);
                break;
            case "wait":
                // wait with no number waits one second.
                Wait(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                break;
            case "show":
                Say(Show());
                break;
            case "quit":
                EngineHost.QuitRequested = true;
                break;
            default:
                Say("unknown command: " + words[0] + " (click, play, point, scroll, wait, show, quit)");
                break;
        }
        // Program's loop stops once this is false.
        return !Quit;
    }

    void Say(string text)
    {
        output.WriteLine(text);
        // Flushed per line so piped output appears as each command finishes.
        output.Flush();
    }

    /// <summary>The active behaviours of a script type, in drawing order (the last one is the topmost).</summary>
    public static List<MonoBehaviour> Find(string scriptName)
    {
        var list = new List<MonoBehaviour>();
        foreach (GameObject go in DrawOrder())
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                // Matches only the short type name and skips disabled or destroyed scripts
                // (Unity's == null). With two EventLayers, the second in the list is the topmost.
                if (mb != null && mb.enabled && mb.GetType().Name == scriptName) list.Add(mb);
            }
        }
        return list;
    }

    static IEnumerable<GameObject> DrawOrder()
    {
        // Roots are objects without a parent, in EngineHost.AllObjects order; ToList fixes that
        // list before the walk.
        foreach (GameObject root in EngineHost.AllObjects().Where(g => g.transform.parent == null).ToList())
        {
            foreach (GameObject go in Walk(root.transform)) yield return go;
        }
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        // Depth-first, parent before children; an object whose activeSelf is false is skipped
        // along with its whole subtree.
        if (!t.gameObject.activeSelf) yield break;
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (GameObject go in Walk(t.GetChild(i))) yield return go;
        }
    }

    /// <summary>click NAME[#N] [TAG]: presses the button wired to NAME's method TAG or OnButtonClick(TAG); without TAG OnButtonClick(), OnClick() or Click().</summary>
    public void Click(string target, string tag)
    {
        MonoBehaviour script = Target(target);
        if (script == null) return;
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // 单元（卡牌、装备格、地图节点）的点击经由它唯一的按钮：按钮隐藏或不可用时点不到
        List<Button> buttons = script.GetType().GetFields(flags).Where(f => f.FieldType == typeof(Button))
            .Select(f => (Button)f.GetValue(script)).ToList();
        // 带TAG的点击经由名为TAG的按钮（字段continue_Bt、removeObj……，或GameRegistry指明的）
        GameObject pressed = tag != null ? ButtonObject(script, tag) : buttons.Count == 1 && buttons[0] != null ? buttons[0].gameObject : null;
        // With a tag the button comes from ButtonObject; without one, only a script with exactly
        // one non-null Button field has a button. If none is found the checks are skipped and the
        // method is still called. If one is found, an inactive object or any non-interactable
        // Button on it refuses the click.
        if (pressed != null && (!pressed.activeInHierarchy || pressed.GetComponents<Component>().OfType<Button>().Any(b => !b.interactable)))
        {
            Say(target + (tag != null ? " " + tag : string.Empty) + " cannot be clicked");
            return;
        }
        // 按钮在检视面板里也可直接连到脚本的某个无参方法（如EventLayer的ChooseOne、CellCard的Click）
        MethodInfo named = tag != null ? script.GetType().GetMethod(tag, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null) : null;
        // With a tag, a public parameterless method named exactly like the tag wins, else
        // OnButtonClick(string). Without a tag the order is OnButtonClick(), OnClick(), Click(),
        // of any visibility. E.g. "click EventLayer ChooseTwo" calls ChooseTwo() if present, else
        // OnButtonClick("ChooseTwo").
        MethodInfo method = named ?? (tag != null
            ? script.GetType().GetMethod("OnButtonClick", flags, null, new[] { typeof(string) }, null)
            : script.GetType().GetMethod("OnButtonClick", flags, null, Type.EmptyTypes, null)
              ?? script.GetType().GetMethod("OnClick", flags, null, Type.EmptyTypes, null)
              ?? script.GetType().GetMethod("Click", flags, null, Type.EmptyTypes, null));
        if (method == null)
        {
            Say(script.GetType().Name + " has no button" + (tag != null ? " " + tag : string.Empty));
            return;
        }
        try
        {
            // Only OnButtonClick(string) gets the tag. Reflection wraps the method's exceptions in
            // TargetInvocationException, and the inner exception is what gets logged.
            method.Invoke(script, tag != null && named == null ? new object[] { tag } : null);
        }
        catch (TargetInvocationException e)
        {
            // 和Unity一样：按钮回调里的异常记入日志，游戏继续
            Debug.LogError(e.InnerException);
        }
        // The tip is read before Settle runs any frames, while it is still shown.
        SayTip();
    }

    /// <summary>NAME[#N]: the N-th active object holding the script NAME (the topmost by default).</summary>
    MonoBehaviour Target(string target)
    {
        string name = target;
        int index = -1;
        // "CellCard#2" is the third active CellCard in draw order; with no '#' or a negative N,
        // the last match, the topmost, is taken. A non-numeric N makes int.Parse throw
        // FormatException.
        int hash = target.IndexOf('#');
        if (hash >= 0)
        {
            name = target.Substring(0, hash);
            index = int.Parse(target.Substring(hash + 1));
        }
        List<MonoBehaviour> found = Find(name);
        // An N past the matches is reported like a missing script.
        if (found.Count == 0 || index >= found.Count)
        {
            Say("no active " + target);
            return null;
        }
        return index >= 0 ? found[index] : found[found.Count - 1];
    }

    /// <summary>
    /// The object the last point command entered; the next point sends it PointerExit.
    /// </summary>
    GameObject pointed;

    /// <summary>point [NAME[#N]]: the pointer leaves what it was on (PointerExit) and, with a target, enters it (PointerEnter).</summary>
    public void Point(string target)
    {
        MonoBehaviour script = target != null ? Target(target) : null;
        // An unknown name leaves the pointer where it was and sends no exit.
        if (target != null && script == null) return;
        // Exit comes before enter, so pointing again at the same object sends it both.
        if (pointed != null) Pointer(pointed, EventTriggerType.PointerExit, "PointExit");
        pointed = script != null ? script.gameObject : null;
        if (pointed != null) Pointer(pointed, EventTriggerType.PointerEnter, "PointEnter");
    }

    // 物体和它下面的EventTrigger的该类条目，或物体上脚本的公开方法PointEnter()/PointExit()
    static void Pointer(GameObject go, EventTriggerType type, string method)
    {
        // FirePointer reaches the object and every active object under it; ToList snapshots the
        // walk so handlers that change the tree cannot upset it. The named method is then looked
        // up, ignoring case, only on the object's own scripts.
        foreach (GameObject under in Walk(go.transform).ToList()) EngineHost.FirePointer(under, type, new PointerEventData());
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo call = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase, null, Type.EmptyTypes, null);
            if (call != null) call.Invoke(mb, null);
        }
    }

    /// <summary>scroll DY: moves the topmost open layer's scroll content up by DY UI units, as the mouse wheel does.</summary>
    public void Scroll(float dy)
    {
        // The topmost open layer is the shown one with the largest layerNum; it needs a public
        // field content that holds a GameObject.
        BaseLayer layer = Game.layerRoot.layerDict.Values.Where(l => l.isShow).OrderBy(l => l.layerNum).LastOrDefault();
        FieldInfo content = layer != null ? layer.GetType().GetField("content") : null;
        if (content == null)
        {
            Say("no scroll view");
            return;
        }
        Transform t = ((GameObject)content.GetValue(layer)).transform;
        // A positive dy moves content up, and any board_img that GameRegistry put under content
        // moves with it.
        t.localPosition = t.localPosition + new Vector3(0, dy, 0);
    }

    /// <summary>The object of the button that a click with TAG presses, where no field is named for the tag: by "Script.TAG".</summary>
    public static readonly Dictionary<string, Func<MonoBehaviour, GameObject>> ButtonObjects = new Dictionary<string, Func<MonoBehaviour, GameObject>>();

    static GameObject ButtonObject(MonoBehaviour script, string tag)
    {
        Func<MonoBehaviour, GameObject> named;
        // A registered "Script.TAG" entry wins over the field search.
        if (ButtonObjects.TryGetValue(script.GetType().Name + "." + tag, out named)) return named(script);
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Underscores are dropped and case ignored: tag continue matches continue_Bt
            // ("continuebt"), and tag remove matches removeObj. The first field in GetFields order
            // that holds a GameObject or Component wins; null fields are passed over.
            string name = field.Name.Replace("_", string.Empty).ToLower();
            object value = field.GetValue(script);
            if (name != tag.ToLower() + "bt" && name != tag.ToLower() + "obj") continue;
            if (value is GameObject) return (GameObject)value;
            if (value is Component) return ((Component)value).gameObject;
        }
        // With no match, Click calls the method without any button check.
        return null;
    }

    /// <summary>A tip that a refused click or play brings up goes away fast: it is said at once.</summary>
    void SayTip()
    {
        if (Game.tipsCell != null && Game.tipsCell.tips_text.gameObject.activeSelf) Say("tip: " + Game.tipsCell.tips_text.text);
    }

    /// <summary>play CARD TARGET: drags hand card CARD (its place in the hand, or its id) onto TARGET (hero, enemyN, or up).</summary>
    public void Play(string card, string target)
    {
        // !Game.battleScene also catches a battle scene that has been destroyed.
        if (Game.battleScene == null || !Game.battleScene)
        {
            Say("no battle");
            return;
        }
        if (Game.layerRoot.GetActiveLayerNum() != 0)
        {
            Say("the hand is covered by an open layer");
            return;
        }
        HeroCardControl control = Game.battleScene.heroCardControl;
        // A number below the hand size is a position, otherwise an id. With five cards, "play 3"
        // takes the fourth card and "play 101" the first card whose cardModel.id is 101; an id
        // below the hand size can only be reached as a position.
        int number = int.Parse(card);
        PlayCard playCard = number < control.handCardObjList.Count ? control.handCardObjList[number]
            : control.handCardObjList.FirstOrDefault(c => c.cardModel.id == number);
        if (playCard == null)
        {
            Say("no hand card " + card);
            return;
        }
        Vector3 to;
        if (target == "hero")
        {
            to = Game.player.heroUnit.transform.position;
        }
        else if (target.StartsWith("enemy"))
        {
            List<BattleUnit> enemies = Game.battleScene.unitControl.GetActionEnemyList();
            // N indexes GetActionEnemyList, so enemy0 is its first unit.
            int i = int.Parse(target.Substring(5));
            if (i >= enemies.Count)
            {
                Say("no " + target);
                return;
            }
            to = enemies[i].transform.position;
        }
        else
        {
            // Any other target, such as up, is dragged to (0, 1, 0).
            to = new Vector3(0, 1, 0);
        }
        // A target below y -1.5 is raised to it: an enemy at y -3 is dragged to y -1.5.
        to.y = Math.Max(to.y, -1.5f);

        Vector3 from = playCard.transform.position;
        // The drag hovers 15 frames over the card, presses for 2, moves in ten one-frame steps
        // (step 5 is the midpoint), holds 2 frames and releases on the target. After 2 more frames
        // it moves the mouse, up, to (0, 5, 0).
        EngineHost.SetMouse(from, false);
        Frames(15);
        EngineHost.SetMouse(from, true);
        Frames(2);
        for (int step = 1; step <= 10; step++)
        {
            EngineHost.SetMouse(Vector3.Lerp(from, to, step / 10f), true);
            Frames(1);
        }
        Frames(2);
        EngineHost.SetMouse(to, false);
        Frames(2);
        EngineHost.SetMouse(new Vector3(0, 5, 0), false);
        SayTip();
    }

    /// <summary>show: the running scene, the open layers, and the text of every active Text, by object path.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene: " + EngineHost.ActiveSceneName);
        var layers = new List<string>();
        if (Game.layerRoot != null)
        {
            foreach (var pair in Game.layerRoot.layerDict)
            {
                // Layers are listed by their layerDict key, in dictionary order.
                if (pair.Value.isShow) layers.Add(pair.Key.ToString());
            }
        }
        sb.AppendLine("layers: " + (layers.Count > 0 ? string.Join(", ", layers) : "none"));
        foreach (GameObject go in DrawOrder())
        {
            // Inactive objects are already skipped by DrawOrder; this also drops those under a
            // CanvasGroup at alpha 0.
            if (Faded(go)) continue;
            Text text = go.GetComponents<Component>().OfType<Text>().FirstOrDefault();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                // Only the first Text on an object is printed, when enabled and non-empty; line
                // breaks become " / " so each entry stays on one line.
                sb.AppendLine(EngineHost.PathOf(go) + ": " + text.text.Replace("\n", " / "));
            }
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>Under a CanvasGroup at alpha 0: not seen.</summary>
    static bool Faded(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            // Checks the object and each ancestor; only an alpha of exactly 0 hides, so text
            // mid-fade at 0.01 still shows.
            if (t.gameObject.GetComponents<Component>().OfType<CanvasGroup>().Any(g => g.alpha == 0)) return true;
        }
        return false;
    }
}
