/*
 * Marks collide objects by kind: each subclass sets collideType in its constructor, and
 * ItemCollide also carries the item type and its parent object.
 */
using Syrorex.Common;

public class CollideBase : BaseBehaviour
{
    public COLLIDE_TYPE collideType;
}

public class NpcCollide : CollideBase
{
    public Npc npc;

    public NpcCollide()
    {
        collideType = COLLIDE_TYPE.NPC;
    }
}

public class ItemCollide : CollideBase
{
    public ITEM_TYPE itemType = ITEM_TYPE.COIN;
    public BaseBehaviour parentBaseBehavior;

    public ItemCollide()
    {
        collideType = COLLIDE_TYPE.ITEM;
    }
}
