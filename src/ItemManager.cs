/*
 * Keeps a fixed pool of Item objects that are reused, not allocated: a new item takes the first
 * dead slot, and DestroyAll frees them all by marking them dead. CreateItem sets up a star or a
 * pod from its type, while SpawnUpgrade and SpawnBomb choose which pod to make. Once a frame,
 * Update checks each live item against each living player, pulls stars closer and hands touched
 * items to Collect, which applies the pickup and plays its cue. SpawnUpgrade casts a weapon index
 * straight to ItemType, and CreateItem indexes weapon_upgrade with (int)type, so the weapon pods'
 * values line up with WeaponType.
 */
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// The pool of pickups. Killed enemies drop stars (DOT), a destroyed boulder drops an upgrade
    /// pod, and a full star meter drops a bomb. A living player collects an item by touching it:
    /// stars feed the ultra meter, pods apply what their type names.
    /// </summary>
    public class ItemManager
    {
        /// <summary>
        /// Pool size: once 200 items are alive, CreateItem makes nothing and gives no sign.
        /// </summary>
        public const int MAX_ITEMS = 200;
        /// <summary>Ultra meter gained per star.</summary>
        public const float STAR_ULTRA = 0.02f;
        /// <summary>Stars pull toward a living player within this distance.</summary>
        public const float STAR_PULL_RANGE = 150f;
        /// <summary>At most this many star sounds in one frame.</summary>
        public const int MAX_STAR_SOUNDS = 2;

        RGame game;
        /// <summary>
        /// Every slot is made once in the constructor and never replaced; alive marks which ones
        /// are in use.
        /// </summary>
        public Item[] item;

        public ItemManager(RGame g)
        {
            game = g;
            item = new Item[MAX_ITEMS];
            for (int i = 0; i < MAX_ITEMS; i++)
            {
                item[i] = new Item(game);
            }
        }

        /// <summary>
        /// Linear scan for the first dead slot, so freed slots are reused lowest first; returns -1
        /// when all 200 are alive.
        /// </summary>
        int FreeSlot()
        {
            for (int i = 0; i < MAX_ITEMS; i++)
            {
                if (!item[i].alive)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Starts an item thrown out from pos; with the pool full, nothing is made.</summary>
        public void CreateItem(Vector2 pos, ItemType type)
        {
            int i = FreeSlot();
            if (i < 0)
            {
                return;
            }
            Item it = item[i];
            // Stars get a fast throw of 3 to 8, six seconds of life and a small blue star; they
            // return before the spawn sound, so only pods play it.
            if (type == ItemType.DOT)
            {
                it.Create(pos, game.RandomUnitVector(), Random.Range(3f, 8f), type, 6f);
                it.texture_index = (int)AtlasIndex0.STAR1;
                it.color = game.C_blue1;
                it.scale = Vector2.one * 0.15f;
                return;
            }
            // Pods get a slow throw of 1 to 2, twelve seconds of life and no spin, drawn as a
            // larger glow; texture_index2 and the strings show what the pod gives.
            it.Create(pos, game.RandomUnitVector(), Random.Range(1f, 2f), type, 12f);
            it.rotation_speed = 0f;
            it.texture_index = (int)AtlasIndex0.CIRCLE_GLOW1;
            it.color = game.C_blue1;
            it.scale = Vector2.one * 0.5f;
            if (type <= ItemType.IT_REFLEX)
            {
                // With weapon_upgrade at -1, level is 0 and the pod reads NEW!; at 0 it reads
                // LEVEL 2, and at 1 it reads LEVEL 3.
                int level = game.player_manager.player[0].weapon_upgrade[(int)type] + 1;
                it.texture_index2 = game.WeaponIcon((int)type);
                it.display_string1 = game.WeaponName((int)type);
                it.display_string2 = level == 0 ? "NEW!" : "LEVEL " + (level + 1);
            }
            else
            {
                switch (type)
                {
                case ItemType.IT_SPEED: it.texture_index2 = (int)AtlasIndex0.ICON_SPEED; it.display_string1 = "SPEED"; break;
                case ItemType.IT_CHARGE: it.texture_index2 = (int)AtlasIndex0.ICON_CHARGE; it.display_string1 = "CHARGE"; break;
                case ItemType.IT_ARMOR: it.texture_index2 = (int)AtlasIndex0.ICON_ARMOR; it.display_string1 = "ARMOR"; break;
                case ItemType.IT_HEAL: it.texture_index2 = (int)AtlasIndex0.ICON_HEAL; it.display_string1 = "HEAL"; break;
                case ItemType.IT_BOMB_VORTEX: it.texture_index2 = (int)AtlasIndex0.ICON_VORTEX; it.display_string1 = "VORTEX"; break;
                case ItemType.IT_BOMB_SWARM: it.texture_index2 = (int)AtlasIndex0.ICON_SWARM; it.display_string1 = "SWARM"; break;
                }
                if (type == ItemType.IT_BOMB_VORTEX || type == ItemType.IT_BOMB_SWARM)
                {
                    // Bombs show their icon turned 45 degrees inside a power frame.
                    it.texture_index3 = (int)AtlasIndex0.ICON_POWER2;
                    // Bombs last 15 seconds instead of the 12 set above.
                    it.life = 15f;
                }
            }
            game.audio.PlayCuePos((int)SoundEffect.powerup_upgrade_spawn1, pos, 1f, 0f);
        }

        /// <summary>
        /// A destroyed boulder drops a pod for one upgrade player 0 can still take, at random; when
        /// every upgrade is full, it drops a heal.
        /// </summary>
        public void SpawnUpgrade(Vector2 pos)
        {
            Player p = game.player_manager.player[0];
            // Candidates are gathered in order: each weapon, then speed, charge and armor, each
            // one only while its level is below 2.
            ItemType[] choices = new ItemType[9];
            int n = 0;
            for (int w = 0; w < (int)WeaponType.WT_NUM_WEAPON_TYPES; w++)
            {
                if (p.weapon_upgrade[w] < 2)
                {
                    choices[n++] = (ItemType)w;
                }
            }
            if (p.speed_upgrade < 2) choices[n++] = ItemType.IT_SPEED;
            if (p.charge_upgrade < 2) choices[n++] = ItemType.IT_CHARGE;
            if (p.armor_upgrade < 2) choices[n++] = ItemType.IT_ARMOR;
            // The int Random.Range excludes n, so each candidate is equally likely; with only
            // charge and armor left, n is 2 and each has half the chance.
            CreateItem(pos, n > 0 ? choices[Random.Range(0, n)] : ItemType.IT_HEAL);
        }

        /// <summary>Drops a vortex or a swarm bomb somewhere in the arena, away from the players.</summary>
        public void SpawnBomb()
        {
            CreateItem(game.RandomArenaPosition(100f, 300f), game.RandomBool() ? ItemType.IT_BOMB_VORTEX : ItemType.IT_BOMB_SWARM);
        }

        /// <summary>
        /// The lowest upgrade level of player 0: an unowned weapon counts -1, owned ones 0..2, and
        /// speed, charge and armor 0..2.
        /// </summary>
        public int FindLowestUpgrade()
        {
            Player p = game.player_manager.player[0];
            // Example: speed 2, charge 1, armor 2 and one weapon at -1 give -1.
            int lowest = Mathf.Min(p.speed_upgrade, Mathf.Min(p.charge_upgrade, p.armor_upgrade));
            for (int w = 0; w < (int)WeaponType.WT_NUM_WEAPON_TYPES; w++)
            {
                lowest = Mathf.Min(lowest, p.weapon_upgrade[w]);
            }
            return lowest;
        }

        public void Update()
        {
            // Runs before any Collect in this pass, ahead of the sound_star checks that cap star
            // sounds.
            game.ResetSoundCounts();
            for (int i = 0; i < MAX_ITEMS; i++)
            {
                Item it = item[i];
                if (!it.alive)
                {
                    continue;
                }
                // Players are tried in order; the first living one touching the item takes it, and
                // the break keeps it from being collected twice.
                for (int n = 0; n < game.player_manager.num_players; n++)
                {
                    Player p = game.player_manager.player[n];
                    if (!p.alive)
                    {
                        continue;
                    }
                    Vector2 diff = p.position - it.position;
                    float dist = diff.magnitude;
                    if (dist < it.size + p.size)
                    {
                        Collect(it, p);
                        break;
                    }
                    // Each living player in range adds a pull toward itself that falls off
                    // linearly: at 75 units its length is 0.5, and at 150 it is zero.
                    if (it.type == ItemType.DOT && dist < STAR_PULL_RANGE)
                    {
                        it.AddMotion(diff / dist * (1f - dist / STAR_PULL_RANGE));
                    }
                }
                // A collected item skips its own update; an item that was not collected moves, and
                // may die here when its life runs out.
                if (it.alive)
                {
                    it.Update();
                    // A bomb left to fade out empties the star meter, so it can fill again.
                    if (!it.alive && (it.type == ItemType.IT_BOMB_VORTEX || it.type == ItemType.IT_BOMB_SWARM))
                    {
                        game.ResetStarBonus();
                    }
                }
            }
        }

        void Collect(Item it, Player p)
        {
            // Marked dead before any effect, so the alive check in Update skips this item's
            // motion.
            it.alive = false;
            if (it.type == ItemType.DOT)
            {
                // Each star adds 0.02, so 50 stars add 1 to the ultra meter; past MAX_STAR_SOUNDS,
                // stars are collected in silence until sound_star is reset.
                game.AddUltraPower(STAR_ULTRA);
                game.achievements.AchieveAdd((int)AchieveType.COLLECT_X_STARS);
                if (game.sound_star < MAX_STAR_SOUNDS)
                {
                    game.sound_star++;
                    game.audio.PlayCuePos((int)SoundEffect.powerup_star_activate1, it.position, 0.5f, Random.Range(-0.1f, 0.1f));
                }
                return;
            }
            game.achievements.AchieveAdd((int)AchieveType.COLLECT_X_UPGRADES);
            // A heal has no cue of its own, so it keeps this default.
            int cue = (int)SoundEffect.powerup_upgrade_activate1;
            switch (it.type)
            {
            case ItemType.IT_VULCAN: p.UpgradeWeapon(WeaponType.WT_VULCAN); cue = (int)SoundEffect.powerup_vulcan1; break;
            case ItemType.IT_HUNTER: p.UpgradeWeapon(WeaponType.WT_HUNTER); cue = (int)SoundEffect.powerup_hunter1; break;
            case ItemType.IT_LANCER: p.UpgradeWeapon(WeaponType.WT_LANCER); cue = (int)SoundEffect.powerup_lancer1; break;
            case ItemType.IT_SPREAD: p.UpgradeWeapon(WeaponType.WT_SPREAD); cue = (int)SoundEffect.powerup_spread1; break;
            case ItemType.IT_IMPULSE: p.UpgradeWeapon(WeaponType.WT_IMPULSE); cue = (int)SoundEffect.powerup_impulse1; break;
            case ItemType.IT_REFLEX: p.UpgradeWeapon(WeaponType.WT_REFLEX); cue = (int)SoundEffect.powerup_reflex1; break;
            case ItemType.IT_SPEED: p.UpgradeSpeed(); cue = (int)SoundEffect.powerup_speed1; break;
            case ItemType.IT_CHARGE: p.UpgradeCharge(); cue = (int)SoundEffect.powerup_charge1; break;
            case ItemType.IT_ARMOR: p.UpgradeArmor(); cue = (int)SoundEffect.powerup_star_armor1; break;
            case ItemType.IT_HEAL: p.Heal(); break;
            // Collecting a bomb empties the star meter, as a bomb that fades out does in Update.
            case ItemType.IT_BOMB_VORTEX: p.SpawnBomb(true, it.position); game.ResetStarBonus(); cue = (int)SoundEffect.powerup_vortex1; break;
            case ItemType.IT_BOMB_SWARM: p.SpawnBomb(false, it.position); game.ResetStarBonus(); cue = (int)SoundEffect.powerup_burst1; break;
            }
            // Every pod, whatever its type, sets the player's weapon_flash to 1.
            p.weapon_flash = 1f;
            game.audio.PlayCuePos(cue, it.position, 1f, 0f);
        }

        public void DestroyAll()
        {
            // Marks every slot dead; the objects stay for FreeSlot to reuse.
            for (int i = 0; i < MAX_ITEMS; i++)
            {
                item[i].alive = false;
            }
        }
    }
}
