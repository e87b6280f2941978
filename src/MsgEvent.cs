/// <summary>
/// Holds the string names of game messages for battle flow, cards, buffs, shields, units, layers,
/// touches, equipment, gems and map nodes. Each value equals its field's own name, so a message can
/// be matched by its string or by its field. The fields are static readonly rather than const, so
/// they cannot be used as case labels in a switch statement and are compared at run time instead.
/// Any string comparison treats two fields holding the same string as one message, so each new
/// field needs a unique string.
/// </summary>
public class MsgEvent
{
    public static readonly string battle_begin = "battle_begin";
    public static readonly string battle_end = "battle_end";
    public static readonly string round_begin = "round_begin";
    public static readonly string round_end = "round_end";
    public static readonly string layer_open = "layer_open";
    public static readonly string layer_close = "layer_close";
    public static readonly string action_begin = "action_begin";
    public static readonly string action_end = "action_end";
    public static readonly string can_end_action = "can_end_action";
    public static readonly string tip_end_action = "tip_end_action";
    public static readonly string energy_change = "energy_change";
    public static readonly string get_hand_card = "get_hand_card";
    public static readonly string recycle_card = "recycle_card";
    public static readonly string throw_card = "throw_card";
    public static readonly string remove_card = "remove_card";
    public static readonly string card_left_to_middle = "card_left_to_middle";
    public static readonly string card_right_to_left = "card_right_to_left";

    public static readonly string card_to_left = "card_to_left";
    public static readonly string card_lose_right = "card_lose_right";
    public static readonly string card_to_right = "card_to_right";
    public static readonly string card_text_red = "card_text_red";
    public static readonly string card_text_green = "card_text_green";
    public static readonly string card_energy_change = "card_energy_change";
    public static readonly string get_buff = "get_buff";
    public static readonly string lose_buff = "lose_buff";
    public static readonly string get_shield = "get_shield";
    public static readonly string lose_shield = "lose_shield";

    public static readonly string player_use_card = "player_use_card";
    public static readonly string unit_die = "unit_die";


    public static readonly string show_tips = "show_tips";
    public static readonly string click_card = "click_card";
    public static readonly string click_Cell = "click_Cell";
    public static readonly string click_item = "click_item";
    public static readonly string close_layer = "close_layer";
    public static readonly string click_sure = "click_sure";
    public static readonly string touch_in = "touch_in";
    public static readonly string touch_out = "touch_out";
    public static readonly string buy_equip = "buy_equip";
    public static readonly string change_gem = "change_gem";

    public static readonly string check_equip_enter = "check_equip_enter";
    public static readonly string check_equip_exit = "check_equip_exit";
    public static readonly string action_finish = "action_finish";

    public static readonly string click_map_node = "click_map_node";
}
