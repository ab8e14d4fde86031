using System.Collections.Generic;
using LanveTo;

/// <summary>
/// One of the three mercenary slots, one per career (slot i holds career i+1): the mercenary in
/// it (mercID 0 when empty), its fighting state, battle score and attributes.
/// </summary>
public class MercenarySlotInfo
{
    public int career;
    public int mercID;
    public int iState;
    public int btScore;
    public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
    public MercenaryInfo mercnaryInfo;

    /// <summary>
    /// iState is MercOpListenerType.FIGHTING (1) while the mercenary fights, 2 while it rests.
    /// </summary>
    public bool Isfighting
    {
        get { return mercID != 0 && iState == MercOpListenerType.FIGHTING; }
    }

    /// <summary>
    /// The first attribute with this id, or 0 when there is none.
    /// </summary>
    public int GetAttrValById(byte id)
    {
        for (int i = 0; i < attrs.Count; i++)
        {
            if (attrs[i].attrId == id)
            {
                return attrs[i].attrVal;
            }
        }
        return 0;
    }
}
