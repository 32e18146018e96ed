/// <summary>
/// Declares the enums that the in-game code switches on. The example turns item arguments into
/// ITEM_TYPE by name, so those names must match exactly, upper case included. Print lists buffs in
/// BUFF_STATE value order, which follows the declaration order here, so reordering members changes
/// that output.
/// </summary>
public enum BUFF_STATE
{
    MAGNET,
    INVINCIBILITY,
}

public enum TRAINER_TYPE
{
    NONE,
    MUJEOK_MAGNET_TIME_ADDED,
}

public enum DOCTOR_TYPE
{
    NONE,
    SHIELD,
}

public enum COLLIDE_TYPE
{
    NPC,
    ITEM,
}

public enum ITEM_TYPE
{
    COIN,
    STAR1,
    STAR2,
    STAR3,
    ATTACK,
    HEART,
    MAGNET,
    PASS,
}

public enum NPC_TYPE
{
    NORMAL,
    STOPPED,
    ONE_STEP_ASIDE,
    RUSH,
    NINJA,
}

public enum NPC_SIZE
{
    NARROW,
}

public enum NPC_ATTACK_TYPE
{
    TACKLE_FOOT,
}

public enum NPC_ACTION_TYPE
{
    NORMAL,
}

public enum DIRECTION
{
    LEFT,
    RIGHT,
    RANDOM,
}

public enum SPAWN_OBJECT_TYPE
{
    NPC,
}

public enum ACTION_FLOW
{
    INGAME,
}

public enum GAME_STATE_TYPE
{
    RUN,
    PASS,
    TUTORIAL_PILSAL_SHOOT,
}

public enum CUSTOM_MISSION_FAIL_TYPE
{
    NONE,
    GET_DAMAGE,
}

public enum CUSTOM_MISSION_SUCC_TYPE
{
    NONE,
    GET_COIN,
}

public enum CUSTOM_MISSION_RESTRICT_TYPE
{
}

public enum ATTACK_TYPE
{
}

public enum EFFECT_POS
{
    ORIGIN,
}
