/*
 * Carries one floating combat number: where it appears, its value and its eFightTextType. Create
 * fills all three.
 */
using UnityEngine;

public class FightTextModel : BaseModel
{
    public Vector3 pos;

    public int value;

    public eFightTextType type;

    public static FightTextModel Create(Vector3 pos, int value, eFightTextType type)
    {
        return new FightTextModel()
        {
            pos = pos,
            value = value,
            type = type,
        };
    }
}
