/*
 * Builds an endless tunnel from pooled TileBlock pieces. Awake puts EndBuild at LastBlock's
 * position and loads StartBlocks straight blocks, one per timer tick. Each GenerateWay call then
 * adds a random straight block, a random turn block after every LenghtLinear straight ones, or,
 * once LenghtTunnel blocks have been counted by BuildWay, the next station in turn. Loaded blocks
 * move from their pool to the end of CurrentBlock, and ReturnBlock moves the oldest one back;
 * station blocks never leave their list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class WayController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so static callers reach whichever WayController woke last.
    /// </summary>
    public static WayController Instance;
    [Header("Включение генерации кривого пути:")]
    public bool TurnRoute;
    [Header("Последний стартовый блок на карте:")]
    public Transform LastBlock;
    [Header("Объект последней точки куда спаунить:")]
    public Transform EndBuild;
    [Header("Длина перегона:")]
    public int LenghtTunnel;
    [Header("Сколько блоков проехали между станциями:")]
    public int CurrentLenght;
    [Header("Сколько блоков заспауним на старте:")]
    public int StartBlocks;
    [Header("Индекс следующей станции:")]
    public int StationsCount;
    [Header("Сколько всего станций:")]
    public int LenghtStations;
    [Header("Через сколько будем генерить поворотный блок:")]
    public int LenghtLinear;
    /// <summary>
    /// Counts tunnel blocks since the last turn block.
    /// </summary>
    private int countLinear;
    /// <summary>
    /// Index used only by the start-up loading, reset to 0 when it finishes.
    /// </summary>
    private int count;
    [Header("Действующий лист блоков:")]
    public List<TileBlock> CurrentBlock = new List<TileBlock>();
    [Header("Блоки прямых туннелей:")]
    public List<TileBlock> frontTunnel = new List<TileBlock>();
    [Header("Блоки поворотных туннелей:")]
    public List<TileBlock> turnTunnel = new List<TileBlock>();
    [Header("Блоки станций:")]
    public List<TileBlock> StationBlock = new List<TileBlock>();

    private void Awake()
    {
        Instance = this;
        // Only the position is copied; EndBuild keeps its own rotation until BuildWay sets it.
        EndBuild.position = new Vector3(LastBlock.position.x, LastBlock.position.y, LastBlock.position.z);
        CurrentLenght = 0;
        // Loads the opening blocks one at a time, first after 0.2 seconds and then every 0.4
        // seconds.
        InvokeRepeating("StartLoad", 0.2f, 0.4f);
    }

    private void StartLoad()
    {
        // LoadLinear removes the block it takes, so the indices skip: with blocks A to E and
        // StartBlocks 3, the picks are A, then C from BCDE, then E from BDE. The straight pool
        // therefore needs at least 2 times StartBlocks minus 1 blocks.
        LoadLinear(count);
        count++;
        // Stops after StartBlocks calls; with StartBlocks 0 or less it still loads one block
        // before stopping.
        if (count > StartBlocks - 1)
        {
            count = 0;
            CancelInvoke("StartLoad");
        }
    }

    public void GenerateWay()
    {
        // A station follows once BuildWay has counted LenghtTunnel blocks, and RespawnStation then
        // resets the count to 0.
        if (CurrentLenght < LenghtTunnel)
            RespawnTunnel();
        else
            RespawnStation();
    }

    public void BuildWay(Vector3 Pos, float rot)
    {
        // Each built block counts toward the next station; EndBuild takes the given position and a
        // rotation about y only.
        CurrentLenght++;
        EndBuild.position = Pos;
        EndBuild.rotation = Quaternion.Euler(0, rot, 0);
    }

    public void RespawnTunnel()
    {
        countLinear++;
        // With LenghtLinear 3 the calls give three straight blocks, then a turn as countLinear
        // reaches 4, after which the cycle restarts from 0.
        if (countLinear > LenghtLinear)
        {
            countLinear = 0;
            // Integer Random.Range excludes its upper bound, so any pooled block can be picked; an
            // empty pool yields index 0 and the indexing throws.
            LoadTurn(UnityEngine.Random.Range(0, turnTunnel.Count));
        }
        else
            LoadLinear(UnityEngine.Random.Range(0, frontTunnel.Count));
    }

    public void RespawnStation()
    {
        // Stations are used in order and wrap to 0 after LenghtStations; with 3 stations the order
        // is 0, 1, 2, 0.
        LoadStation(StationsCount);
        StationsCount++;
        if (StationsCount > LenghtStations - 1)
            StationsCount = 0;
        CurrentLenght = 0;
    }

    public void LoadLinear(int index)
    {
        // The block moves from its pool to the end of CurrentBlock and is asked to reposition; the
        // pool stays one smaller until ReturnBlock adds it back.
        CurrentBlock.Add(frontTunnel[index]);
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
        frontTunnel.Remove(frontTunnel[index]);
    }

    public void LoadTurn(int index)
    {
        CurrentBlock.Add(turnTunnel[index]);
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
        turnTunnel.Remove(turnTunnel[index]);
    }

    public void LoadStation(int index)
    {
        // Station blocks stay in StationBlock, so the same one can be loaded again while it is
        // still in CurrentBlock.
        CurrentBlock.Add(StationBlock[index]);
        CurrentBlock[CurrentBlock.Count - 1].ChangePosition();
    }

    public void ReturnBlock(TileBlock.TypeBlock type)
    {
        // Always takes CurrentBlock[0], the oldest loaded block; type only picks the pool it
        // returns to, and a station block is dropped without pooling.
        switch (type)
        {
            case TileBlock.TypeBlock.Linear:
                frontTunnel.Add(CurrentBlock[0]);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            case TileBlock.TypeBlock.Turn:
                turnTunnel.Add(CurrentBlock[0]);
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            case TileBlock.TypeBlock.Station:
                CurrentBlock.Remove(CurrentBlock[0]);
                break;
            default:
                // Any other type leaves CurrentBlock unchanged and only logs an error.
                CDebug.LogError("В методе ReturnBlock все пошло по пизде.");
                break;
        }
    }
}
