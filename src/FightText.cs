/*
 * Spawns a floating combat number from a prefab and animates it by its kind. Create instantiates
 * the prefab and stores the model. Unity runs Start later, so textModel must be set before the
 * first frame. Start then sets the colour, an initial physics push and a tween. OnMoveBegin
 * schedules OnMove by name to make the number rise, and OnAniEnd removes the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FightText : MonoBehaviour
{
    public FightTextModel textModel;

    public static FightText Create(FightTextModel textModel)
    {
        var goj = GameObject.Instantiate(Resources.Load("ui/cell/fight_text")) as GameObject;

        goj.transform.localScale = Vector3.one;

        var ft = goj.GetComponent<FightText>();

        ft.textModel = textModel;

        return ft;
    }

    private void Start()
    {
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.position = textModel.pos;

        var txt = gameObject.GetComponent<Text>();
        var rig = gameObject.GetComponent<Rigidbody2D>();

        // Appending string.Empty turns the value into its text form.
        txt.text = textModel.value + string.Empty;

        if (textModel.type == eFightTextType.damage)
        {
            txt.color = Color.red;

            var vel = Vector2.zero;
            // The push points away from x = 0. Integer Random.Range excludes its max, so on the
            // left x is -5 or -4 and y is 12, 13 or 14.
            if (gameObject.transform.position.x < 0)
            {
                vel.x = Random.Range(-5, -3);
                vel.y = Random.Range(12, 15);
            }
            else {
                vel.x = Random.Range(3, 5);
                vel.y = Random.Range(12, 15);
            }
            rig.velocity = vel;

            var tw = gameObject.GetComponent<DOTweenAnimation>();
            tw.DORestartById("fight_text_1");
        }
        else if (textModel.type == eFightTextType.recover)
        {
            txt.color = Color.green;
            // With zero gravity the number does not fall, so only the tween moves it.
            rig.gravityScale = -0f;

            var tw = gameObject.GetComponent<DOTweenAnimation>();
            tw.DORestartById("fight_text_11");
        }
        else if (textModel.type == eFightTextType.shield) {
            txt.color = Color.white;

            var vel = Vector2.zero;
            if (gameObject.transform.position.x < 0)
            {
                vel.x = Random.Range(-5, -3);
                vel.y = Random.Range(14, 17);
            }
            else {
                vel.x = Random.Range(3, 5);
                vel.y = Random.Range(14, 17);
            }
            rig.velocity = vel;

            var tw = gameObject.GetComponent<DOTweenAnimation>();
            tw.DORestartById("fight_text_1");
        }
    }

    public void OnMoveBegin()
    {
        // This calls OnMove by its name string after 0.3 seconds, so renaming OnMove breaks it
        // silently.
        InvokeRepeating("OnMove", 0.3f, 0);
    }

    public void OnMove() {
        var rig = gameObject.GetComponent<Rigidbody2D>();
        // Negative gravity makes the number accelerate upward.
        rig.gravityScale = -1f;
    }

    public void OnAniEnd()
    {
        Destroy(gameObject);
    }
}
