// Stands in for NGUI 2.x's example inventory system (InvBaseItem, InvGameItem, InvDatabase, InvEquipment,
// UIItemSlot, UIItemStorage), written from what the example scripts in src call.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>An item kind as a database lists it.</summary>
[Serializable]
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Head, Body, Hands, Legs, Feet, Trinket }
    public int id16;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    /// <summary>Model instantiated on the matching InvAttachmentPoint when equipped.</summary>
    public GameObject attachment;
    public string iconName = "";
}

/// <summary>One owned item: a base item with a quality and a level.</summary>
[Serializable]
public class InvGameItem
{
    public enum Quality { Junk, Broken, Worn, Plain, Common, Fine, Good, Sturdy, Superior, Rare, Epic, Legendary }
    public InvBaseItem baseItem;
    public Quality quality = Quality.Common;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }

    public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }

    /// <summary>Grey for the worst quality through orange for the best.</summary>
    public Color color { get { return Color.Lerp(new Color(0.5f, 0.5f, 0.5f, 1f), new Color(1f, 0.5f, 0f, 1f), (int)quality / 11f); } }
}

/// <summary>A list of base items. Every live database is in list; an item's 32-bit id is (database << 16) | id16,
/// and only database 0, the first in list, is looked up.</summary>
public class InvDatabase : MonoBehaviour
{
    static readonly List<InvDatabase> mList = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvDatabase[] list { get { mList.RemoveAll(d => d == null); return mList.ToArray(); } }

    protected void Awake() { if (!mList.Contains(this)) mList.Add(this); }
    protected void OnDestroy() { mList.Remove(this); }

    public static InvBaseItem FindByID(int id32)
    {
        InvDatabase[] dbs = list;
        if (id32 >> 16 != 0 || dbs.Length == 0) return null;
        return dbs[0].items.Find(i => i != null && i.id16 == (id32 & 0xFFFF));
    }
}

/// <summary>
/// Items worn by slot. Replace puts an item in its own slot (an item of another slot is refused and handed
/// back) and shows its attachment on the object's InvAttachmentPoint children of that slot.
/// </summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null) return null;
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;
        InvGameItem prev = GetItem(slot);
        if (item == null) mItems.Remove(slot); else mItems[slot] = item;
        Attach(slot, item != null ? item.baseItem.attachment : null);
        return prev;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        return mItems.TryGetValue(slot, out item) ? item : null;
    }

    // InvAttachmentPoint lives in the game's code, which this library cannot name: reached by reflection.
    void Attach(InvBaseItem.Slot slot, GameObject prefab)
    {
        foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
        {
            Type t = mb.GetType();
            if (t.Name != "InvAttachmentPoint") continue;
            FieldInfo f = t.GetField("slot");
            if (f != null && (InvBaseItem.Slot)f.GetValue(mb) == slot)
                t.GetMethod("Attach").Invoke(mb, new object[] { prefab });
        }
    }
}

/// <summary>
/// A UI slot showing one item (icon sprite, label, background tint) and, on click, swapping it with the
/// item held on the cursor: an empty hand picks the item up, a full hand puts its item down.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public UISprite icon;
    public UIWidget background;
    public UILabel label;

    /// <summary>The item picked up and not yet put down (shared by all slots).</summary>
    public static InvGameItem heldItem;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    public void OnClick()
    {
        if (heldItem != null) heldItem = Replace(heldItem);
        else if (observedItem != null) heldItem = Replace(null);
        Update();
    }

    public void Update()
    {
        InvGameItem item = observedItem;
        if (icon != null)
        {
            icon.enabled = item != null;
            if (item != null) icon.spriteName = item.baseItem.iconName;
        }
        if (label != null) label.text = item != null ? item.name : "";
        if (background != null) background.color = item != null ? item.color : new Color(1f, 1f, 1f, 1f);
    }
}

/// <summary>Numbered storage of up to maxItemCount items.</summary>
public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    List<InvGameItem> mItems = new List<InvGameItem>();

    public List<InvGameItem> items
    {
        get { while (mItems.Count < maxItemCount) mItems.Add(null); return mItems; }
    }

    public InvGameItem GetItem(int slot) { return slot >= 0 && slot < items.Count ? items[slot] : null; }

    /// <summary>Puts item in the slot and returns what was there; outside the storage the item comes back.</summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount) return item;
        InvGameItem prev = items[slot];
        items[slot] = item;
        return prev;
    }
}
