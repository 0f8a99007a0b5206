/*
 * Pools and spawns the level's towers, bombs, rockets, bangs, flashes, trails, tanks and planes.
 * Awake builds one root per kind under this object. Rockets, bangs, flash, smoke and trails get
 * numbered kind children up front, because they are later reached by GetChild; towers, bombs,
 * tanks and planes get theirs on demand through kind. Each create method takes an inactive child
 * of its pool, or else instantiates the prefab from Resources and inits it once, and then
 * refreshes it with the call's values. level_loader fills the need arrays and calls fillPools when
 * a stage starts.
 */
using UnityEngine;

/// <summary>
/// Pools of the level's objects. Each root holds one child per kind (towers: per type, then per
/// level); an inactive object of the kind is reused, else a new one comes from its prefab.
/// </summary>
public class level_factory : MonoBehaviour
{
    /// <summary>
    /// Static, so any script reaches the pools without a reference; they point at the roots of the
    /// last level_factory that woke.
    /// </summary>
    public static Transform towers, bombs, rockets, bangs, flashTransform, smoke, tanks, planes, trails;
    public static road_controller road;

    // Kinds that scripts count over (bangs.childCount, needBangs), so they exist from the start.
    public const int bangKinds = 8, rocketKinds = 3, flashKinds = 1, smokeKinds = 1, trailKinds = 8;

    /// <summary>
    /// Built in Awake, so the roots exist before level_loader.Start builds towers or fills the
    /// pools.
    /// </summary>
    void Awake()
    {
        towers = root("towers", 0);
        bombs = root("bombs", 0);
        rockets = root("rockets", rocketKinds);
        bangs = root("bangs", bangKinds);
        flashTransform = root("flash", flashKinds);
        smoke = root("smoke", smokeKinds);
        tanks = root("tanks", 0);
        planes = root("planes", 0);
        trails = root("trails", trailKinds);
    }

    /// <summary>
    /// With kinds above zero, kind(t, kinds - 1) creates children "0" up to the last index; for
    /// example bangs with 8 gets "0" to "7".
    /// </summary>
    Transform root(string name, int kinds)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(transform);
        if (kinds > 0)
            kind(t, kinds - 1);
        return t;
    }

    /// <summary>
    /// Adds children named by their index until index id exists, then returns it; a root with one
    /// child and id 3 gains "1", "2" and "3".
    /// </summary>
    static Transform kind(Transform root, int id)
    {
        while (root.childCount <= id)
            new GameObject(root.childCount.ToString()).transform.SetParent(root);
        return root.GetChild(id);
    }

    /// <summary>
    /// Uses activeSelf, so an object counts as free by its own flag even when its pool is inactive;
    /// returns null when the pool is empty or every child is in use.
    /// </summary>
    static GameObject free(Transform pool)
    {
        for (int i = 0; i < pool.childCount; i++)
            if (!pool.GetChild(i).gameObject.activeSelf)
                return pool.GetChild(i).gameObject;
        return null;
    }

    /// <summary>
    /// Loads the prefab at a Resources path and returns a fresh copy; nothing here parents it under
    /// a pool.
    /// </summary>
    static GameObject make(string path)
    {
        return Instantiate(Resources.Load(path) as GameObject);
    }

    /// <summary>
    /// Pool towers/type/level. init runs only for a new object, while setParameters runs on every
    /// use, so state that must reset with each use belongs in setParameters.
    /// </summary>
    public static GameObject createTower(int type, int level, Quaternion rotation, Vector3 pos, float r, float damage, float vFire, float vBullet, int price)
    {
        GameObject go = free(kind(kind(towers, type), level));
        if (go == null)
        {
            go = make("prefabs/towers/tower_" + type + "_" + level);
            go.GetComponent<tower_controller>().init(type, level);
        }
        go.GetComponent<tower_controller>().setParameters(rotation, pos, r, damage, vFire, vBullet, price);
        return go;
    }

    public static void createBomb(int type, Vector3 pos, float r, float damage, int price)
    {
        GameObject go = free(kind(bombs, type));
        if (go == null)
        {
            go = make("prefabs/bombs/bomb_" + type);
            go.GetComponent<bomb_controller>().init(type);
        }
        go.GetComponent<bomb_controller>().setParameters(pos, r, damage, price);
    }

    static GameObject newRocket(int type)
    {
        GameObject go = make("prefabs/rockets/rocket_" + type);
        go.GetComponent<rocket_controller>().Init(type);
        return go;
    }

    public static void createRocket(int type, Vector3 pos, float ang, Transform target, float damage, float v)
    {
        // rockets has only rocketKinds children, created in Awake and never grown, so type must
        // stay below that count; the same holds for bangs, flashes and trails.
        GameObject go = free(rockets.GetChild(type));
        if (go == null)
            go = newRocket(type);
        go.GetComponent<rocket_controller>().Refresh(pos, ang, target, damage, v);
    }

    static GameObject newBang(int type)
    {
        GameObject go = make("prefabs/bangs/bang_" + type);
        go.GetComponent<BangController>().Init(type);
        return go;
    }

    /// <summary>
    /// A bang of a random kind in [from, to).
    /// </summary>
    public static void createBang(Vector3 pos, int from, int to, float size)
    {
        // The integer Random.Range excludes its top, so from 2 and to 5 picks 2, 3 or 4; to may be
        // at most bangKinds.
        int type = Random.Range(from, to);
        GameObject go = free(bangs.GetChild(type));
        if (go == null)
            go = newBang(type);
        go.GetComponent<BangController>().Refresh(pos, size);
    }

    static GameObject newFlash(int type)
    {
        GameObject go = make("prefabs/flash/flash_" + type);
        go.GetComponent<flash_bullet>().init(type);
        return go;
    }

    public static Transform createFlash(int type, Transform from, Transform to, Transform tower, Transform flashPrev, float damage, float vFire, float maxDist, int chainNum)
    {
        GameObject go = free(flashTransform.GetChild(type));
        if (go == null)
            go = newFlash(type);
        go.GetComponent<flash_bullet>().refresh(from, to, tower, flashPrev, damage, vFire, maxDist, chainNum);
        return go.transform;
    }

    static GameObject newTrail(int type)
    {
        GameObject go = make("prefabs/trails/trail_" + type);
        // Parents the copy under its kind itself, so free finds it on later calls; trails get no
        // init call.
        go.transform.SetParent(trails.GetChild(type));
        return go;
    }

    static Transform trail(int type)
    {
        GameObject go = free(trails.GetChild(type));
        if (go == null)
            go = newTrail(type);
        return go.transform;
    }

    public static void createTrail(int type, Vector3 pos, float ang)
    {
        Transform t = trail(type);
        t.position = pos;
        // ang is in degrees around the z axis.
        t.rotation = Quaternion.Euler(0, 0, ang);
        t.gameObject.SetActive(true);
    }

    /// <summary>
    /// A mark of the given colour that lasts timeLife seconds (smoke of a hurt enemy).
    /// </summary>
    public static void createTrail(int type, Vector3 pos, Color color, float timeLife)
    {
        Transform t = trail(type);
        t.position = pos;
        t.GetComponent<SpriteRenderer>().color = color;
        // timeLife is set before init, so init starts from the new lifetime.
        t.GetComponent<time_life>().timeLife = timeLife;
        t.GetComponent<time_life>().init();
        t.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sends a tank (type 0) or a plane (type 1) of the given kind along road numRoad.
    /// </summary>
    public static void createEnemy(int type, int subType, int numRoad, float lives, float speed, int price)
    {
        // Type 0 uses the tank pool; any other type uses planes.
        GameObject go = free(kind(type == 0 ? tanks : planes, subType));
        if (go == null)
        {
            go = make((type == 0 ? "prefabs/tanks/tank_" : "prefabs/planes/plane_") + subType);
            go.GetComponent<enemies_controller>().init(subType);
        }
        go.GetComponent<enemies_controller>().refresh(numRoad, lives, speed, price);
    }

    /// <summary>
    /// Fills the pools with inactive objects up to the counts that the level's objects asked for.
    /// </summary>
    public static void fillPools()
    {
        // Each loop counts the pool's children, so it ends only once the new objects sit under
        // their kind; with needBangs[2] at 3 and one bang pooled, two more are made.
        for (int i = 0; i < rocketKinds; i++)
            while (rockets.GetChild(i).childCount < level_loader.needRockets[i])
                newRocket(i);
        for (int i = 0; i < flashKinds; i++)
            while (flashTransform.GetChild(i).childCount < level_loader.needFlash[i])
                newFlash(i);
        for (int i = 0; i < bangKinds; i++)
            while (bangs.GetChild(i).childCount < level_loader.needBangs[i])
                newBang(i).SetActive(false);
        for (int i = 0; i < trailKinds; i++)
            while (trails.GetChild(i).childCount < level_loader.needTrails[i])
                newTrail(i).SetActive(false);
    }
}
