/*
 * Sets up a stage when the level scene starts. Start clears the enemy lists and the pool need
 * counts, then reads the level's XML. From it, it builds the tower table by type and level, with
 * levels past the third gated by shop purchases, plus the bomb table, the ground and air roads
 * with their trail marks, and the stage's enemy lines and wave count. It then restores the towers
 * of a saved stage in progress or of the previous stage's end, sets money, lives and wave, fills
 * level_factory's pools, and sets ISPLAY last. idLevel and idStage come from
 * PreLoadSceneController's statics, and level_factory.road must already be set by
 * road_controller.Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Reads Resources/levels/level_&lt;idLevel&gt; and starts the stage idStage: tower and bomb tables,
/// roads, waves, money and lives, build buttons, road marks, and the towers kept from the previous
/// stage or the saved stage in progress.
/// </summary>
public class level_loader : MonoBehaviour
{
    /// <summary>
    /// Indexed [type][level]; rebuilt on every Start and read by loadTowers to rebuild saved
    /// towers.
    /// </summary>
    public static List<List<gun_parametrs>> towerParametrs;
    public static List<gun_parametrs> bombParametrs;

    // How many objects of each kind the level's objects may need at once (pool sizes).
    public static int[] needBangs, needRockets, needFlash, needTrails;

    // Build buttons, indexed by tower type and by bomb type.
    public List<button_gun_script> towerButtons;
    public List<button_gun_script> bombButtons;
    public trail_make trailMaker;

    void Start()
    {
        // Fresh zeroed arrays sized by level_factory's kind counts, so counts from an earlier
        // level do not carry over; fillPools reads them at the end of Start.
        needBangs = new int[level_factory.bangKinds];
        needRockets = new int[level_factory.rocketKinds];
        needFlash = new int[level_factory.flashKinds];
        needTrails = new int[level_factory.trailKinds];
        tank_controller.ClearCurrentTanks();
        tank_controller.prevRoad = new List<int>();
        plane_controller.ClearCurrentPlanes();
        plane_controller.prevRoad = new List<int>();

        int idLevel = PreLoadSceneController.idLevel;
        int idStage = PreLoadSceneController.idStage;
        TextAsset xmlTextAsset = (TextAsset)Resources.Load("levels/level_" + idLevel, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps the parser from fetching external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlTextAsset.text);

        towerParametrs = new List<List<gun_parametrs>>();
        foreach (XmlElement xml in xmlDoc.SelectNodes("level/tower"))
        {
            int type = int.Parse(xml.GetAttribute("type"));
            // Pads the table so index type exists: a first tower of type 2 adds lists for 0, 1 and
            // 2, and types missing from the file stay empty.
            while (towerParametrs.Count <= type)
                towerParametrs.Add(new List<gun_parametrs>());
            foreach (XmlElement lvl in xml.SelectNodes("level"))
            {
                // The level index is the count so far, so levels follow file order. Level 3 needs
                // TowerBonus(type, 0) equal to 1, level 4 needs (type, 1), and the first missing
                // purchase stops every later level: with 0 bought but not 1, levels 0 to 3 load.
                int level = towerParametrs[type].Count;
                // Levels past the third are open only when bought in the tower shop, in order.
                if (level >= 3 && PrefManager.GetIntPref(PrefManager.TowerBonus, type, level - 3) != 1)
                    break;
                gun_parametrs p = new gun_parametrs();
                p.set(type, level, f(lvl, "radius"), f(lvl, "damage"), f(lvl, "vFire"), f(lvl, "vBullet"), int.Parse(lvl.GetAttribute("price")));
                towerParametrs[type].Add(p);
            }
            // Kind 0 marks a tower button, kind 1 a bomb button; each list must hold an entry at
            // every type in the file.
            towerButtons[type].init(0, type);
        }
        bombParametrs = new List<gun_parametrs>();
        foreach (XmlElement xml in xmlDoc.SelectNodes("level/bomb"))
        {
            int type = int.Parse(xml.GetAttribute("type"));
            // Pads with blank entries, then fills the one at type in place; a bomb type absent
            // from the file stays blank.
            while (bombParametrs.Count <= type)
                bombParametrs.Add(new gun_parametrs());
            bombParametrs[type].set(type, f(xml, "radius"), f(xml, "damage"), int.Parse(xml.GetAttribute("price")));
            bombButtons[type].init(1, type);
        }

        level_factory.road.road = roads(xmlDoc.SelectNodes("level/road"));
        level_factory.road.airRoad = roads(xmlDoc.SelectNodes("level/airRoad"));
        trailMaker.makeTrails(level_factory.road.road, 0);
        trailMaker.makeTrails(level_factory.road.airRoad, 1);

        XmlElement stage = (XmlElement)xmlDoc.SelectNodes("level/stage")[idStage];
        int money = int.Parse(stage.GetAttribute("money"));
        interface_controller.totalMoney = money;
        interface_controller.maxWave = 0;
        level_factory.road.lines = new List<enemies_line>();
        foreach (XmlElement xml in stage.SelectNodes("line"))
        {
            enemies_line line = new enemies_line();
            line.set(int.Parse(xml.GetAttribute("type")), int.Parse(xml.GetAttribute("subType")), int.Parse(xml.GetAttribute("road")),
                     f(xml, "lives"), f(xml, "speed"), int.Parse(xml.GetAttribute("price")),
                     f(xml, "timeStart"), f(xml, "timeDelta"), int.Parse(xml.GetAttribute("num")),
                     xml.GetAttribute("waitPrevious") == "true", xml.GetAttribute("last") == "true");
            // The first line and each waitPrevious line start a wave, as in
            // road_controller.RunLines: lines A, B and C with only C waiting give 2 waves.
            if (level_factory.road.lines.Count == 0 || line.waitPrevious)
                interface_controller.maxWave++;
            // The stage's whole income: start money and every enemy's price.
            interface_controller.totalMoney += line.num * line.price;
            level_factory.road.lines.Add(line);
            // Lines after the one marked last are neither counted nor added, matching RunLines,
            // which stops there too.
            if (line.last)
                break;
        }

        // A saved stage in progress comes back with its money; otherwise the towers kept after
        // the previous stage are built again.
        if (PrefManager.HasPref(PrefManager.TowerNumInStage, idLevel, idStage))
        {
            // A saved stage's money replaces the XML money; its towers come from the InStage keys
            // at idStage. Otherwise, from stage 1 on, the towers saved after stage idStage - 1
            // return; stage 0 with no save starts empty.
            money = PrefManager.GetIntPref(PrefManager.StageMoney, idLevel, idStage);
            loadTowers(idStage, PrefManager.TowerNumInStage, PrefManager.TowerTypeInStage, PrefManager.TowerLevelInStage,
                       PrefManager.TowerXInStage, PrefManager.TowerYInStage, PrefManager.TowerAngInStage);
        }
        else if (idStage > 0 && PrefManager.HasPref(PrefManager.TowerNumAfterStage, idLevel, idStage - 1))
        {
            loadTowers(idStage - 1, PrefManager.TowerNumAfterStage, PrefManager.TowerTypeAfterStage, PrefManager.TowerLevelAfterStage,
                       PrefManager.TowerXAfterStage, PrefManager.TowerYAfterStage, PrefManager.TowerAngAfterStage);
        }

        // Set after the branch above, so restored money wins over the XML value.
        interface_controller.money = money;
        interface_controller.setMoney(money);
        interface_controller.life = int.Parse(stage.GetAttribute("lives"));
        interface_controller.setLife();
        interface_controller.setWave(0);
        road_controller.currentWaveEnemiesCount = 0;
        level_factory.fillPools();
        // Set last: road_controller's Wait counts time only while ISPLAY holds.
        GameParametrs.ISPLAY = true;
    }

    static float f(XmlElement xml, string name)
    {
        // The invariant culture reads "1.5" the same whatever the device's locale.
        return float.Parse(xml.GetAttribute(name), CultureInfo.InvariantCulture);
    }

    // Each road element holds tracks; a track's points are "x,y x,y ...".
    static List<List<List<Vector3>>> roads(XmlNodeList roadNodes)
    {
        List<List<List<Vector3>>> result = new List<List<List<Vector3>>>();
        foreach (XmlElement road in roadNodes)
        {
            List<List<Vector3>> tracks = new List<List<Vector3>>();
            foreach (XmlElement track in road.SelectNodes("track"))
            {
                List<Vector3> points = new List<Vector3>();
                // "0,0 1.5,2" gives the points (0, 0, 0) and (1.5, 2, 0).
                foreach (string point in track.GetAttribute("points").Split(' '))
                {
                    string[] xy = point.Split(',');
                    points.Add(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                }
                tracks.Add(points);
            }
            result.Add(tracks);
        }
        return result;
    }

    void loadTowers(int stage, string num, string type, string level, string x, string y, string ang)
    {
        int idLevel = PreLoadSceneController.idLevel;
        // The count comes from key num at (idLevel, stage); each tower i reads type, level, x, y
        // and angle at (idLevel, stage, i). The saved level must still be in towerParametrs, so it
        // must still be unlocked.
        for (int i = 0; i < PrefManager.GetIntPref(num, idLevel, stage); i++)
        {
            gun_parametrs p = towerParametrs[PrefManager.GetIntPref(type, idLevel, stage, i)][PrefManager.GetIntPref(level, idLevel, stage, i)];
            level_factory.createTower(p.type, p.level, Quaternion.Euler(0, 0, PrefManager.GetFloatPref(ang, idLevel, stage, i)),
                new Vector3(PrefManager.GetFloatPref(x, idLevel, stage, i), PrefManager.GetFloatPref(y, idLevel, stage, i)),
                p.radius, p.damage, p.vFire, p.vBullet, p.price);
        }
    }
}
