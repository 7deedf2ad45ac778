// Replacement for NGUI's inventory example InvDatabase: a scene's item list; an ID packs (database << 16) | id16.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvDatabase[] list { get { return Object.FindObjectsOfType<InvDatabase>(); } }

    public static InvBaseItem FindByID(int id)
    {
        int db = id >> 16, item = id & 0xFFFF;
        foreach (InvDatabase d in list)
        {
            if (d.databaseID != db) continue;
            foreach (InvBaseItem bi in d.items)
                if (bi != null && bi.id16 == item) return bi;
        }
        return null;
    }
}
