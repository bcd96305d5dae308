// The host's scenes and prefabs, built in code as the editor's scene and prefab files would hold
// them. Art is blank: empty objects and silent clips with a name and a length.
using System.Linq;
using Cinemachine;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every prefab and scene the game uses in code and registers them before the Menu is
/// loaded. Start fills PhotonNetwork.Prefabs and SceneManager.builders in a fixed order, because
/// later prefabs and the item table look up earlier ones by name. The Menu and Player builders read
/// that finished table, and Player and DevWorld share the items and damageMarker fields. Small
/// helpers make named children, collider boxes, silent clips, item templates and clothing prefabs.
/// Weapon IDs, item IDs and the hands, gun and knife models all use the same indices 0, 1 and 2.
/// </summary>
public static class Host
{
    /// <summary>The footstep pack's move effect: a puff with its own sound.</summary>
    public static GameObject moveFX;
    /// <summary>
    /// One array shared by the dropped-item prefab and the player prefab; its order is hands 0, gun
    /// 1, knife 2, matching each weaponID and the order of Models.
    /// </summary>
    static itemTemplate[] items;
    /// <summary>
    /// Set in Start before the Player prefab is registered, and later handed to every entityHealth
    /// that Player and DevWorld create.
    /// </summary>
    static GameObject damageMarker;

    /// <summary>Registers the scenes and prefabs and loads the Menu; the game's data comes from the account server at accountsUrl.</summary>
    public static void Start(string accountsUrl)
    {
        // Comes first, so every registration below is made after the reset rather than wiped by
        // it.
        Engine.Reset();
        // A lambda, so Menu does not run here; it captures accountsUrl for when the Menu scene is
        // built.
        SceneManager.builders["Menu"] = () => Menu(accountsUrl);
        moveFX = Engine.Prefab("MoveFX", g => g.AddComponent<playReloadAudio>().clip = Clip("dust", 0.5f));
        // Registered before Bullet, whose builder reads Explosion back out of Prefabs by name; a
        // key not yet added would make that lookup throw KeyNotFoundException.
        PhotonNetwork.Prefabs["Explosion"] = Engine.Prefab("Explosion", g =>
        {
            AudioSource boom = g.AddComponent<AudioSource>();
            boom.clip = Clip("boom", 2);
            boom.playOnAwake = false;
            g.AddComponent<randomPitch>();
            g.AddComponent<PhotonView>();
            explodeManager blast = g.AddComponent<explodeManager>();
            blast.damage = 50;
            blast.range = 8;
        });
        PhotonNetwork.Prefabs["Bullet"] = Engine.Prefab("Bullet", g =>
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<Rigidbody>();
            g.AddComponent<Collider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            g.AddComponent<reloadAudio>();
            weaponProjectile bullet = g.AddComponent<weaponProjectile>();
            bullet.damage = 20;
            bullet.startSpeed = 60;
            bullet.onCollide = PhotonNetwork.Prefabs["Explosion"];
            bullet.destroyObOnHit = true;
            bullet.fireFX = Clip("shot", 0.5f);
        });
        // Built only after Bullet is registered, because the gun's projectile reads
        // Prefabs["Bullet"] right here and not inside a builder.
        items = new[]
        {
            Item(new weaponTemplate { hudName = "hands", weaponID = 0 }),
            Item(new weaponTemplate { hudName = "gun", weaponID = 1, fireRate = 0.2f, clipSize = 10, recoilX = 2, recoilY = 2, projectile = PhotonNetwork.Prefabs["Bullet"] }),
            Item(new weaponTemplate { hudName = "knife", weaponID = 2, melee = true, meleeDelay = 0.3f, fireRate = 0.5f, damage = 25 }),
        };
        PhotonNetwork.Prefabs["DroppedItem"] = Engine.Prefab("DroppedItem", g =>
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            droppedItem item = g.AddComponent<droppedItem>();
            item.temps = items;
            // The models use the same order as the items entries: hands, gun, knife.
            item.models = Models(g);
        });
        // Kept out of Prefabs, so it cannot be spawned by name through PhotonNetwork.Instantiate;
        // it reaches entityHealth only through the damageMarker field.
        damageMarker = Engine.Prefab("Damage Marker", g =>
        {
            Child(g, "number").AddComponent<TMPro.TextMeshPro>();
            g.AddComponent<WaitTillDestory>().seconds = 1;
        });
        PhotonNetwork.Prefabs["Room Listing"] = Engine.Prefab("Room Listing", g =>
        {
            // One child for each of the four columns, in this order; the next line adds a Text to
            // each, so every entry of textObjs has one.
            g.AddComponent<serverListing>().textObjs = new[] { "name", "players", "max", "ping" }.Select(n => Child(g, n)).ToArray();
            foreach (GameObject text in g.GetComponent<serverListing>().textObjs) text.AddComponent<Text>();
        });
        PhotonNetwork.Prefabs["Server"] = Engine.Prefab("Server", g => g.AddComponent<server>());
        PhotonNetwork.Prefabs["Reconnect"] = Engine.Prefab("Reconnect", g => g.AddComponent<Text>().text = "Connection lost");
        PhotonNetwork.Prefabs["Connected Client"] = Engine.Prefab("Connected Client", g =>
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<spawnPlayer>();
            g.AddComponent<client>();
            g.AddComponent<dontDestroyOnLoad>();
        });
        // DevWorld's buildingManager is given this same name, "Building", as its prefabName.
        PhotonNetwork.Prefabs["Building"] = Engine.Prefab("Building", g =>
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<Collider>().size = new Vector3(4, 3, 4);
        });
        // Player is passed as a method group and reads items and damageMarker, which are both set
        // above.
        PhotonNetwork.Prefabs["Player"] = Engine.Prefab("Player", Player);
        SceneManager.builders["DevWorld"] = DevWorld;
        // Loaded last, so Menu's lookups of Room Listing, Connected Client, Server and Reconnect
        // find their keys.
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    /// <summary>
    /// A mono clip at 44100 Hz with seconds × 44100 samples, truncated by the int cast, so
    /// Clip("boom", 2) has 88200 samples. No sample data is written, so every clip is silent.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// localPosition is set after SetParent, so it is relative to the parent regardless of the
    /// parent's own transform; with the default argument, the child sits at the parent's origin.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        g.transform.localPosition = localPosition;
        return g;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        // The nested initializer sets position on the object's existing transform rather than
        // replacing that transform. The box has no parent, so this is a world position.
        GameObject g = new GameObject(name) { transform = { position = position } };
        g.AddComponent<Collider>().size = size;
        return g;
    }

    /// <summary>
    /// The value of the assignment is the new itemTemplate, so a single expression links the weapon
    /// to its item and returns the item. itemID copies weaponID, so for these three items the ID
    /// equals the array index.
    /// </summary>
    static itemTemplate Item(weaponTemplate weapon) => weapon.itemTemp = new itemTemplate { hudName = weapon.hudName, itemID = weapon.weaponID, equipable = weapon };

    /// <summary>One model for each weapon slot: empty hands, the gun, the knife.</summary>
    static GameObject[] Models(GameObject parent, Vector3 localPosition = default) =>
        new[] { "hands", "gun", "knife" }.Select(n => Child(parent, n, localPosition)).ToArray();

    /// <summary>A clothing item whose prefab holds one part for each anchor it hangs at.</summary>
    static clothingTemplate Clothing(int id, clothingSlot slot, string name, params ClothingAnchor[] anchors) => new clothingTemplate
    {
        clothingID = id, slot = slot, itemName = name,
        prefab = Engine.Prefab(name, g => { foreach (ClothingAnchor a in anchors) Child(g, name + " " + a).AddComponent<clothingPart>().anchor = a; }),
    };

    /// <summary>
    /// Two 0.3 s clips per surface, named for example "wood step 1" and "wood step 2".
    /// </summary>
    static AudioClip[] Steps(string surface) => new[] { Clip(surface + " step 1", 0.3f), Clip(surface + " step 2", 0.3f) };

    /// <summary>The player: its position is at the feet, the camera in the neck, the model turns with the movement.</summary>
    static void Player(GameObject g)
    {
        g.AddComponent<PhotonView>();
        Animator animator = g.AddComponent<Animator>();
        animator.clipEvents["moving"] = ("FootStep", 0.4f);
        animator.clipEvents["reload"] = ("Reload", 1);
        // A center one unit up puts the controller above the object's origin, which is why the
        // player's position is at the feet.
        g.AddComponent<CharacterController>().center = Vector3.up;
        playerMovement movement = g.AddComponent<playerMovement>();
        movement.anim = animator;
        movement.walkSpeed = 10;
        // The neck sits 1.6 units above the feet. The camera, weapon models, eyes and virtual
        // camera are all made its children, so they move and turn with it.
        movement.neckObj = Child(g, "neck", new Vector3(0, 1.6f, 0));
        GameObject camera = Child(movement.neckObj, "camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<disableIfNotMine>();
        // The root takes MouseX and the neck takes MouseY. Because the neck is a child of the
        // root, whatever turns the root also carries the neck.
        g.AddComponent<smoothMouseLook>().axes = smoothMouseLook.RotationAxes.MouseX;
        smoothMouseLook tilt = movement.neckObj.AddComponent<smoothMouseLook>();
        tilt.axes = smoothMouseLook.RotationAxes.MouseY;
        tilt.isChild = true;
        playerWeapon weapon = g.AddComponent<playerWeapon>();
        weapon.temps = items;
        weapon.neck = movement.neckObj;
        // Right-hand models sit at x 0.3 and left-hand ones at x -0.3, both 0.2 below and 0.5
        // ahead of the neck. Each call makes its own three children named hands, gun and knife.
        weapon.models = Models(movement.neckObj, new Vector3(0.3f, -0.2f, 0.5f));
        weapon.leftModels = Models(movement.neckObj, new Vector3(-0.3f, -0.2f, 0.5f));
        // models[1] is the gun, so only the right-hand gun gets a muzzle, placed 0.5 further
        // forward.
        Child(weapon.models[1], "muzzle", new Vector3(0, 0, 0.5f)).AddComponent<firePoint>();
        // The player starts on the gun (weaponID 1) with 10 rounds, which is the gun's clipSize.
        weapon.currentWeapon = 1;
        weapon.currentAmmo = 10;
        entityHealth health = g.AddComponent<entityHealth>();
        health.currentHealth = 100;
        health.damageMarker = damageMarker;
        camera.AddComponent<CinemachineBrain>();
        fovZoom zoom = camera.AddComponent<fovZoom>();
        zoom.cam = Child(movement.neckObj, "virtual camera").AddComponent<CinemachineVirtualCamera>();
        zoom.min = 40;
        zoom.max = 60;
        camera.AddComponent<playerFocus>();
        // The eyes sit 5 cm to either side of the neck's centre and 10 cm forward.
        Child(movement.neckObj, "left eye", new Vector3(-0.05f, 0, 0.1f)).AddComponent<playerEyeball>();
        Child(movement.neckObj, "right eye", new Vector3(0.05f, 0, 0.1f)).AddComponent<playerEyeball>();
        // The model is a sibling of the neck rather than its child, so the neck's rotation does
        // not carry the model or its clothing anchors.
        GameObject model = Child(g, "model");
        model.AddComponent<faceVelocity>();
        model.AddComponent<syncRotation>().obj = model;
        // Each entry gives an anchor's local height and side: head 1.7, body 1.2, upper legs 0.7
        // and lower legs 0.2, with the legs 0.2 to the left (negative) or right. The 0f in the
        // first entry makes side a float, so the ±0.2f entries fit.
        foreach (var (anchor, height, side) in new[] { (ClothingAnchor.h, 1.7f, 0f), (ClothingAnchor.b, 1.2f, 0), (ClothingAnchor.lLeg, 0.7f, -0.2f), (ClothingAnchor.rLeg, 0.7f, 0.2f), (ClothingAnchor.llLeg, 0.2f, -0.2f), (ClothingAnchor.rrLeg, 0.2f, 0.2f) })
            Child(model, anchor.ToString(), new Vector3(side, height, 0)).AddComponent<clothingAnchr>().anchor = anchor;
        // IDs 0 to 3 equal the array indices. Pants and boots get one part per leg anchor, for
        // example "pants lLeg" and "pants rLeg", matching the anchors made above.
        clothingTemplate[] clothes =
        {
            Clothing(0, clothingSlot.head, "hat", ClothingAnchor.h),
            Clothing(1, clothingSlot.body, "shirt", ClothingAnchor.b),
            Clothing(2, clothingSlot.pants, "pants", ClothingAnchor.lLeg, ClothingAnchor.rLeg),
            Clothing(3, clothingSlot.boots, "boots", ClothingAnchor.llLeg, ClothingAnchor.rrLeg),
        };
        g.AddComponent<clothingDictionary>().dictionary = clothes;
        // Each slot gets the item made for it, and feet takes the boots.
        g.AddComponent<clothingManager>().currentSelection = new clothingManager.clothingSelection { head = clothes[0], body = clothes[1], pants = clothes[2], feet = clothes[3] };
        g.AddComponent<reloadAudio>();
        footstepCycle steps = g.AddComponent<footstepCycle>();
        steps.thong = Clip("thong", 1);
        steps.footsteps = new footstepPack
        {
            concrete = Steps("concrete"), wood = Steps("wood"), grass = Steps("grass"), dirt = Steps("dirt"), metal = Steps("metal"), water = Steps("water"),
            landSound = new[] { "concrete", "wood", "grass", "dirt", "metal", "water" }.Select(n => Clip("land " + n, 0.3f)).ToArray(),
            MoveFX = moveFX,
            jump = Clip("jump", 0.3f),
        };
        // Starts inactive; its only reference goes to biomeDetector.
        GameObject winter = Child(g, "winter gear");
        winter.SetActive(false);
        g.AddComponent<biomeDetector>().winterob = winter;
    }

    /// <summary>The Menu: a root holding the tabs 0 room list, 1 hosting form, 2 start, 3 connecting, 4 login.</summary>
    static void Menu(string accountsUrl)
    {
        GameObject root = new GameObject("Menu");
        // The array order fixes the tab indices used below: 2 is start, 3 is connecting and 4 is
        // login.
        GameObject[] tabs = { Child(root, "room list"), Child(root, "hosting"), Child(root, "start"), Child(root, "connecting"), Child(root, "login") };
        tabs[3].AddComponent<Text>();
        menuTabManager menu = root.AddComponent<menuTabManager>();
        menu.tabs = tabs;
        menu.currentTab = 2;
        // DataLoader and the login manager get the same accountsUrl, which Program takes from the
        // AccountServer it starts.
        root.AddComponent<DataLoader>().serverUrl = accountsUrl;
        accountLoginManager login = root.AddComponent<accountLoginManager>();
        login.serverUrl = accountsUrl;
        // Commands.Set matches objects by name, so a set command must use these child names, such
        // as user, pass or maxPlayers.
        login.user = Child(tabs[4], "user").AddComponent<InputField>();
        login.pass = Child(tabs[4], "pass").AddComponent<InputField>();
        login.info = Child(tabs[4], "info").AddComponent<Text>();
        networkMatchManager match = root.AddComponent<networkMatchManager>();
        // The connecting tab, the only tab given a Text, serves as the loading tab.
        match.loadingTab = tabs[3];
        match.listingPrefab = PhotonNetwork.Prefabs["Room Listing"];
        match.listingPrefabParent = Child(tabs[0], "rooms");
        match.client = PhotonNetwork.Prefabs["Connected Client"];
        match.server = PhotonNetwork.Prefabs["Server"];
        match.reconnectScreen = PhotonNetwork.Prefabs["Reconnect"];
        match.hostingUi = new networkMatchManager.hostingMenuUi
        {
            nameOfServer = Child(tabs[1], "nameOfServer").AddComponent<InputField>(),
            maxPlayers = Child(tabs[1], "maxPlayers").AddComponent<Slider>(),
            map = Child(tabs[1], "map").AddComponent<Dropdown>(),
            visible = Child(tabs[1], "visible").AddComponent<Toggle>(),
        };
        match.hostingUi.maxPlayers.value = 4;
        match.hostingUi.visible.isOn = true;
    }

    /// <summary>The map: grass with a wood patch, a ramp, a winter trigger, a target, a crate, two spawn points, the building spot and a master-only object.</summary>
    static void DevWorld()
    {
        // The ground is 60 × 60 and 1 thick, with its centre half a unit down, so its top is at y
        // 0, the height of the spawn points.
        Box("ground", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60)).AddComponent<footstepMaterial>().material = surfaceMaterial.grass;
        // A centre 0.45 down with height 1 leaves this top 5 cm above the grass, over x -10 to 10
        // and z 4 to 8.
        Box("wood", new Vector3(0, -0.45f, 6), new Vector3(20, 1, 4)).AddComponent<footstepMaterial>().material = surfaceMaterial.wood;
        Box("ramp", new Vector3(-20, 2.5f, 0), new Vector3(6, 0.2f, 10)).transform.rotation = Quaternion.Euler(-30, 0, 0);
        // The trigger spans x -15 to 15 and z 14 to 18, between the wood patch and the target.
        GameObject winter = Box("winter", new Vector3(0, 1, 16), new Vector3(30, 4, 4));
        winter.GetComponent<Collider>().isTrigger = true;
        winter.AddComponent<biomeTrigger>().currentBiome = biome.Winter;
        // The collection initializer adds one DepthOfField to the profile's settings list.
        new GameObject("post processing").AddComponent<PostProcessVolume>().profile = new PostProcessProfile { settings = { new DepthOfField() } };
        GameObject target = Box("target", new Vector3(0, 1, 20), new Vector3(30, 3, 1));
        // Nothing here sets OwnerActorNr, so it stays 0; that makes this a room object, and
        // PhotonView.IsMine holds only on the master client.
        target.AddComponent<PhotonView>();
        // 1000 health, against the bullet's 20 damage and the explosion's 50.
        target.AddComponent<entityHealth>().currentHealth = 1000;
        // GetComponent finds the entityHealth added on the line above.
        target.GetComponent<entityHealth>().damageMarker = damageMarker;
        // A unit box centred half a unit up, so it rests on the ground's top.
        Box("crate", new Vector3(10, 0.5f, -10), Vector3.one).AddComponent<collisionSound>().soundFX = Clip("thud", 0.5f);
        // The two spawn points sit 10 apart, one either side of the origin, at ground level.
        new GameObject("spawn A") { transform = { position = new Vector3(-5, 0, 0) } }.AddComponent<spawnPos>();
        new GameObject("spawn B") { transform = { position = new Vector3(5, 0, 0) } }.AddComponent<spawnPos>();
        // "Building" is the key under which Start registered the building prefab.
        new GameObject("building spot") { transform = { position = new Vector3(20, 1.5f, -20) } }.AddComponent<buildingManager>().prefabName = "Building";
        new GameObject("host tools").AddComponent<disableIfNotMaster>();
    }
}
