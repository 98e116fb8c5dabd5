using UnityEngine;

public static partial class Scenes
{
    // The "inventory" scene: NGUI's inventory example. A database of items (ids 0..n-1, each with an
    // attachment model kept under the inactive "prefabs"), a character that equips items 0 and 1 on
    // start (EquipItems) with an attachment point per slot, a button equipping a random item
    // (EquipRandomItem), an equipment slot per body slot and a four-slot storage.
    public static GameObject BuildInventory()
    {
        GameObject root = SceneKit.Node(null, "inventory");
        Transform r = root.transform;

        GameObject prefabs = SceneKit.Node(r, "prefabs");
        InvDatabase db = SceneKit.Node<InvDatabase>(r, "ItemDatabase");
        string[] names = { "Sword", "Shield", "Helmet", "Axe", "Armor" };
        InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head,
            InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Body };
        for (int i = 0; i < names.Length; i++)
        {
            InvBaseItem item = new InvBaseItem();
            item.id16 = i;
            item.name = names[i];
            item.slot = slots[i];
            item.minItemLevel = 1 + i;
            item.maxItemLevel = 10 + i;
            item.iconName = names[i].ToLower();
            item.attachment = SceneKit.Node(prefabs.transform, names[i] + "Model");
            db.items.Add(item);
        }
        prefabs.SetActive(false);

        GameObject hero = SceneKit.Node(r, "Character", typeof(InvEquipment));
        foreach (InvBaseItem.Slot s in new InvBaseItem.Slot[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield,
            InvBaseItem.Slot.Head, InvBaseItem.Slot.Body })
        {
            SceneKit.Node<InvAttachmentPoint>(hero.transform, s + "Point").slot = s;
        }
        SceneKit.Add(hero, typeof(EquipItems));
        hero.GetComponent<EquipItems>().itemIDs = new int[] { 0, 1 };
        InvEquipment eq = hero.GetComponent<InvEquipment>();

        Transform ui = SceneKit.Node(r, "UI").transform;
        GameObject rnd = SceneKit.Button(ui, "btnRandom");
        SceneKit.Add(rnd, typeof(EquipRandomItem));
        rnd.GetComponent<EquipRandomItem>().equipment = eq;

        Transform equip = SceneKit.Node(ui, "Equipment").transform;
        foreach (InvBaseItem.Slot s in new InvBaseItem.Slot[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield,
            InvBaseItem.Slot.Head, InvBaseItem.Slot.Body })
        {
            UIEquipmentSlot slot = InvSlot<UIEquipmentSlot>(equip, s.ToString());
            slot.equipment = eq;
            slot.slot = s;
        }

        UIItemStorage storage = SceneKit.Node<UIItemStorage>(ui, "Storage");
        storage.maxItemCount = 4;
        for (int i = 0; i < 4; i++)
        {
            UIStorageSlot slot = InvSlot<UIStorageSlot>(storage.transform, "slot" + i);
            slot.storage = storage;
            slot.slot = i;
        }
        return root;
    }

    // A clickable slot with its icon, name label and background.
    static T InvSlot<T>(Transform parent, string name) where T : UIItemSlot
    {
        GameObject go = SceneKit.Button(parent, name);
        T slot = SceneKit.Add(go, typeof(T)) as T;
        slot.background = SceneKit.Sprite(go.transform, "background", "slotback");
        slot.icon = SceneKit.Sprite(go.transform, "icon");
        slot.label = SceneKit.Label(go.transform, "label");
        return slot;
    }
}
