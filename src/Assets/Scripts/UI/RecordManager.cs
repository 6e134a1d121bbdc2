/*
 * Keeps the saved board in a single 654-byte record that is loaded on first access and rewritten
 * whole on every change. GetInstance builds the one instance, whose constructor sizes the cell
 * array from the engine's columns times rows and then parses the stored bytes. If the stored
 * length is wrong, it falls back to defaults and saves them. SaveGame, SaveScore and
 * RemoveSavedGame update fields and then call Flush, which packs every field back at fixed
 * offsets. The engine instance must have its grid size set before the first call here.
 */
using UnityEngine;
using System;

public class RecordManager
{
    //static variable
    static private RecordManager _instance = null;

    //const variable
    private const string RECORD_NAME = "CubeDataRecord";
    /// <summary>
    /// Cells take 4 bytes each at offsets 0–639 (room for 160), then the record flag at 640, score
    /// factor at 641, score at 645, new-cubes flag at 649 and jewels at 650–653, ending at 654.
    /// </summary>
    private const int RECORD_LEN = 654;

    //local variable
    private bool hasRecord = false;
    private int _scoreFactor = 1;

    private int lastScore = 0;

    private bool newCubes = false;

    private int totalJewels = 0;

    private int[] _cubes;


    private RecordManager()
    {
        // Allocated before Init because ParseRecord writes into this array.
        _cubes=new int[TOTAL_CUBE_NUM];
        Init();
    }

    private int TOTAL_CUBE_NUM
    {
        get
        {
            return GameEngine.GetInstance().colum*GameEngine.GetInstance().row;
        }
    }

    //get instance
    public static RecordManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new RecordManager();
        }

        
        return _instance;
    }

    private void InitDefault()
    {
        hasRecord = false;
        _scoreFactor = 1;
        lastScore = 0;
        newCubes = false;
        totalJewels = 0;

        for (int i = 0; i < TOTAL_CUBE_NUM; i++)
        {
            // Every cell is filled with -2 when no usable record exists.
            _cubes[i] = -2;
        }

    }

    private void Init()
    {

        byte[] recordData = DataManager.loadRecord(RECORD_NAME);

        ParseRecord(recordData);

    }

    private void ParseRecord(byte[] data)
    {

        // Any length other than 654, including empty, resets all fields and writes the default
        // record back at once.
        if (data.Length == 0 || data.Length != RECORD_LEN)
        {
            Debug.Log("Record cube data parse failed.");
            InitDefault();
            Flush();
        }
        else
        {

            Debug.Log("User data parse record succeed.");
            for(int i=0;i<TOTAL_CUBE_NUM;i++){
                _cubes[i] = BitConverter.ToInt32(data, 4 * i);
            }

            // BitConverter.ToBoolean reads a single byte, and any nonzero value counts as true.
            hasRecord = BitConverter.ToBoolean(data, 640);

            _scoreFactor = BitConverter.ToInt32(data, 641);

            lastScore = BitConverter.ToInt32(data, 645);

            newCubes = BitConverter.ToBoolean(data, 649);

            totalJewels = BitConverter.ToInt32(data, 650);



        }
    }

    public void Flush()
    {
        byte[] data = new byte[RECORD_LEN];
        for(int i=0;i<TOTAL_CUBE_NUM;i++){
            BufferTool.CopyMemory(data, 4*i, BitConverter.GetBytes(_cubes[i]), 0 ,4 );
        }
            

        // A bool converts to one byte, so only 1 byte is copied here.
        BufferTool.CopyMemory(data, 640, BitConverter.GetBytes(hasRecord), 0 ,1 );

        BufferTool.CopyMemory(data, 641, BitConverter.GetBytes(_scoreFactor), 0 ,4 );

        BufferTool.CopyMemory(data, 645, BitConverter.GetBytes(lastScore), 0 ,4 );

        BufferTool.CopyMemory(data, 649, BitConverter.GetBytes(newCubes), 0 ,1 );

        BufferTool.CopyMemory(data, 650, BitConverter.GetBytes(totalJewels), 0 ,4 );

        DataManager.saveRecord(RECORD_NAME, data);
    }

    public void SaveGame(int sf,int tj,int score, int[,] cubeData,bool newC=false)
    {
        hasRecord = true;
        _scoreFactor = sf;
        lastScore = score;
        newCubes = newC;
        totalJewels = tj;



        for(int i=0;i<TOTAL_CUBE_NUM;i++){
            // Row-major order: with 8 columns, index 10 maps to [1,2].
            _cubes[i] = cubeData[i / GameEngine.GetInstance().colum,
                              i % GameEngine.GetInstance().colum]; 
        }

        Flush();
    }

    //for the first level 
    public void SaveScore(int score)
    {
        // Only the score changes, and Flush rewrites the other fields unchanged.
        lastScore = score;
        Flush();
    }

    public void RemoveSavedGame()
    {
        Debug.Log("RecordManager RemoveSavedGame() enter");
        // Only the flag is cleared, while the cells, score and jewels stay stored.
        hasRecord = false;
        
        Flush();
    }

    public bool HasRecord()
    {
        return hasRecord;
    }
    //get record score
    public int ScoreFactor
    {
        get
        {

            Debug.Log("RecordManager  _scoreFactor=" + _scoreFactor);
            return _scoreFactor;
        }
    }

    public int Score
    {
        get
        {
            return lastScore;
        }

    }

    public bool CubesAllNew
    {
        get
        {
            return newCubes;
        }
    }

    public int TotalJewels
    {
        get
        {
            return totalJewels;
        }
    }

    public void ReadCubeDataFromRecord(int[,] cubeData)
    {
        for (int i=0;i<TOTAL_CUBE_NUM;i++){
            Debug.Log("[" + i + "]=" + _cubes[i]);
            // Uses the same row-major mapping as SaveGame, so saving and then reading returns the
            // same grid.
            cubeData[i / GameEngine.GetInstance().colum,
                              i % GameEngine.GetInstance().colum]=_cubes[i];
        }


    }

}
