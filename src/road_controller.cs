using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's roads (road[road][track][point]; airRoad for planes) and its waves. A line of
/// enemies that waits for the previous ones starts a new wave; the line marked last ends the stage.
/// </summary>
public class road_controller : MonoBehaviour
{
    public static int currentWaveEnemiesCount;

    public List<List<List<Vector3>>> road = new List<List<List<Vector3>>>();
    public List<List<List<Vector3>>> airRoad = new List<List<List<Vector3>>>();
    public List<enemies_line> lines = new List<enemies_line>();

    public WinGameMenu winMenu;

    private int linesSending;

    void Awake()
    {
        level_factory.road = this;
    }

    public void StartLine()
    {
        StartCoroutine(RunLines());
    }

    IEnumerator RunLines()
    {
        currentWaveEnemiesCount = 0;
        int wave = 0;
        for (int i = 0; i < lines.Count; i++)
        {
            if (i == 0 || lines[i].waitPrevious)
            {
                while (linesSending > 0 || currentWaveEnemiesCount > 0)
                    yield return null;
                wave++;
                interface_controller.setWave(wave);
            }
            linesSending++;
            StartCoroutine(SendLine(lines[i]));
            if (lines[i].last)
                break;
        }
        while (linesSending > 0 || currentWaveEnemiesCount > 0)
            yield return null;
        if (interface_controller.life > 0)
            winMenu.Win();
    }

    IEnumerator SendLine(enemies_line line)
    {
        yield return StartCoroutine(Wait(line.timeStart));
        for (int i = 0; i < line.num; i++)
        {
            if (i > 0)
                yield return StartCoroutine(Wait(line.timeDelta));
            currentWaveEnemiesCount++;
            level_factory.createEnemy(line.type, line.subType, line.road, line.lives, line.speed, line.price);
        }
        linesSending--;
    }

    // Counts only time in play, so a pause holds the waves.
    IEnumerator Wait(float time)
    {
        float t = 0;
        while (t < time)
        {
            yield return null;
            if (GameParametrs.ISPLAY)
                t += Time.deltaTime;
        }
    }
}
