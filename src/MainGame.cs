/*
 * Holds the game's shared state as static fields. Components such as LevelsPage assign themselves
 * to these slots in Awake, so other code can reach them without a lookup. The path strings name
 * folders for project data under Application.persistentDataPath. Each reference stays null until
 * its owner registers, so readers rely on that registration having run first.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class MainGame
{
    /*var of main*/
    public static Game game = null;
    public static StartPage startPage;
    public static LevelsPage levelsPage;

    public static GameNameSpace.Map currentMap = null;
    public static parentOfCharacters characters = null;
    public static parentOfTriggers triggers = null;
    public static MessageShower msg = null;
    public static EndLevelPanel endLevelPanel = null;

    public static PlayerController playerController = null;
    public static InstructionsPanel instructions;
    public static CameraShake cameraShake = null;

    

    /*static*/
    public static string projURI = Application.persistentDataPath + "/MyProject/MyProject";
    public static string projBACKGROUNDS = Application.persistentDataPath + "/MyProject/GROUNDS";
    public static string projLEVELS = Application.persistentDataPath + "/MyProject/LEVELS";
    public static string projTILESETS = Application.persistentDataPath + "/MyProject/TILESETS";
    public static string projITEMSET = Application.persistentDataPath + "/MyProject/ITEMSET";
    public static string projCHARACTERSET = Application.persistentDataPath + "/MyProject/CHARACTERSETS";
    public static string projTRIGGERSET = Application.persistentDataPath + "/MyProject/TRIGGERSET";



    /// <summary>
    /// The project is built from the parent folder of projURI, which is persistentDataPath +
    /// "/MyProject".
    /// </summary>
    public static Project currentProject = new Project(Directory.GetParent(projURI).ToString());
    public static Tileset currentTileset = new Tileset();

    public static List<Tile> CutTiles = new List<Tile>(); //Список вырезанных тайлов (для отображения тайлов в TileLoader)
}
