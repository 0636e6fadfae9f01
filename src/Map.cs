/*
 * Builds a level's 3D map from its character grid. CreateMap walks every cell, places the matching
 * prefab at a world position scaled by TILE_SCALE and shifted by the level's offsets, and sorts
 * each piece into one of three containers. Plain floors, turns and the floors under items go to
 * Floor, and solid blocks go to Blocks. Items, slopes and the end point go straight to the map
 * root. After the walk, Floor and Blocks are each merged into one static mesh with a collider and
 * a tag, and SetTexture swaps the shared materials' textures per world.
 */
using UnityEngine;

/// <summary>
/// 地图管理
/// </summary>
public class Map : MonoBehaviour
{
    /// <summary>
    /// 地砖大小
    /// </summary>
    private const int TILE_SCALE = 4;
    /// <summary>
    /// 砖块类型
    /// </summary>
    private const char BLOCK = '*';
    private const char COIN = 'c';
    private const char CUP = '$';
    private const char BOMB = 'B';
    private const char PLAYER = 'p';

    /// <summary>
    /// 地面类型
    /// </summary>
    private const char FLOOR = '0';
    private const char FLOOR_ANGLE_UP = 'W';
    private const char FLOOR_ANGLE_LEFT = 'D';
    private const char FLOOR_ANGLE_RIGHT = 'A';
    private const char FLOOR_ANGLE_DOWN = 'S';
    private const char FLOOR_ROAD = 'r';
    private const char END_POINT = 'E';


    /// <summary>
    /// 斜坡类型
    /// </summary>
    private const char BLOCK_SLOPE_UP = '↑';
    private const char BLOCK_SLOPE_LEFT = '←';
    private const char BLOCK_SLOPE_RIGHT = '→';
    private const char BLOCK_SLOPE_DOWN = '↓';


    #region  地图各种角色的材质和模型
    public Material mat_floor;
    public Material mat_block;
    public Material mat_sea;
    public Texture[] tex_block_world;
    public Texture[] tex_floor_world;
    public Texture[] tex_sea_world;
    public GameObject m_block;
    public GameObject m_coin;
    public GameObject m_cup;
    public GameObject m_bomb;
    public GameObject m_player;

    public GameObject m_floor;
    public GameObject m_floor_angle;

    public GameObject m_floor_slope;
    public GameObject m_floor_road;
    public GameObject m_end_point;

    #endregion
    /// <summary>
    /// Root of everything CreateMap spawns, so destroying it removes the whole previous map; Blocks
    /// and Floor are its children and become the two merged meshes.
    /// </summary>
    private GameObject m_mapObjects;
    private GameObject m_mapBlocks;
    private GameObject m_mapFloor;
    private Level m_level;

    public void DestroyMap()
    {
        // Destroy is deferred to the end of the frame, so the old root still exists while a new
        // one is built in the same call. The player object is never under this root, so it
        // survives and is only moved.
        if (m_mapObjects != null)
            Destroy(m_mapObjects);
    }

    /// <summary>
    /// 创建地图
    /// </summary>
    public void CreateMap(Level level)
    {
        m_level = level;
        DestroyMap();
        // SetParent keeps world position by default, so the root and its two containers stay at
        // the world origin; the merged meshes depend on that because they bake in world-space
        // vertex positions.
        m_mapObjects = new GameObject("MapModel");
        m_mapObjects.transform.SetParent(transform);
        m_mapBlocks = new GameObject("Blocks");
        m_mapFloor = new GameObject("Floor");
        m_mapBlocks.transform.parent = m_mapObjects.transform;
        m_mapFloor.transform.parent = m_mapObjects.transform;
        // i runs along width (world x) and j along length (world z), and the grid is read as
        // data[j, i], so its first index is the row. With TILE_SCALE 4, cell i=2, j=3 lands at x =
        // 8 + offset_x, z = 12 + offset_z.
        for (int i = 0; i < m_level.width; i++)
        {
            for (int j = 0; j < m_level.length; j++)
            {
                switch (m_level.data[j, i])
                {
                    case FLOOR_ROAD:   //什么也不需要摆放
                        break;
                    case FLOOR:
                        CreateFloor(m_floor, i, j, true);
                        break;
                    //拐弯
                    case FLOOR_ANGLE_UP:
                        // The four turn characters share one prefab and differ only in Y rotation.
                        CreateFloor(m_floor_angle, i, j, true, 0, 180);
                        break;
                    case FLOOR_ANGLE_RIGHT:
                        CreateFloor(m_floor_angle, i, j, true, 0, 90);
                        break;
                    case FLOOR_ANGLE_LEFT:
                        CreateFloor(m_floor_angle, i, j, true, 0, -90);
                        break;
                    case FLOOR_ANGLE_DOWN:
                        CreateFloor(m_floor_angle, i, j, true, 0, 0);
                        break;

                    case BLOCK:
                        CreateBlock(m_block, i, j);
                        break;

                    #region //block_slope
                    //block_slope
                    case BLOCK_SLOPE_UP:
                        // Slopes are raised half a unit and parented to the root, so they are
                        // never part of a merged mesh.
                        CreateObject(m_floor_slope, i, j, .5f);
                        break;
                    case BLOCK_SLOPE_LEFT:
                        CreateObject(m_floor_slope, i, j, .5f, -90);
                        break;
                    case BLOCK_SLOPE_RIGHT:
                        CreateObject(m_floor_slope, i, j, .5f, 90);
                        break;
                    case BLOCK_SLOPE_DOWN:
                        CreateObject(m_floor_slope, i, j, .5f, 180);
                        break;
                    #endregion

                    //player
                    case PLAYER:
                        // The player is not spawned here, only placed above the cell at height 2,
                        // with an ordinary floor tile under it.
                        m_player.transform.position = new Vector3(i * TILE_SCALE + m_level.offset_x, 2.0F, j * TILE_SCALE + m_level.offset_z);
                        CreateFloor(m_floor, i, j);
                        break;

                    case COIN:
                        // Items float half a unit up as separate objects, while the floor beneath
                        // them joins the merged floor.
                        CreateObject(m_coin, i, j, .5f);
                        CreateFloor(m_floor, i, j);
                        break;

                    case CUP:
                        CreateObject(m_cup, i, j, .5f);
                        CreateFloor(m_floor, i, j);
                        break;

                    case BOMB:
                        CreateObject(m_bomb, i, j, .5f);
                        CreateFloor(m_floor, i, j);
                        break;

                    //end 
                    case END_POINT:
                        // The end point sits half a unit lower and stays out of the floor merge,
                        // so it remains its own object.
                        CreateFloor(m_end_point, i, j, false, -.5f);
                        break;
                    // Unrecognised characters leave the cell empty, as a road cell does.
                    default:
                        break;
                }
            }
        }


        //合并地板
        CombineMeshes(m_mapFloor, mat_floor, "Floor");
        // Both merges must run after the loop, because each one only collects the MeshFilters
        // under its container at that moment.
        CombineMeshes(m_mapBlocks, mat_block, "Block");
    }

    /// <summary>
    /// 创建一个地图物品
    /// </summary>
    private void CreateObject(GameObject obj, float x, float z, float y = 0, int rotationY = 0)
    {
        // Unlike CreateBlock and CreateFloor, this always parents to the root, so nothing placed
        // here is merged.
        var go = Instantiate(obj, new Vector3(x * TILE_SCALE + m_level.offset_x, y, z * TILE_SCALE + m_level.offset_z), Quaternion.Euler(0, rotationY, 0));
        go.transform.parent = m_mapObjects.transform;
    }

    private void CreateBlock(GameObject obj, float x, float z, bool isCombine = true, float y = 0)
    {
        var go = Instantiate(obj, new Vector3(x * TILE_SCALE + m_level.offset_x, y, z * TILE_SCALE + m_level.offset_z), Quaternion.identity);
        if (isCombine) { go.transform.parent = m_mapBlocks.transform; }
        else { go.transform.parent = m_mapObjects.transform; }
    }

    private void CreateFloor(GameObject tile, float x, float z, bool isCombine = true, float y = 0, int rotationY = 0)
    {
        var go = Instantiate(tile, new Vector3(x * TILE_SCALE + m_level.offset_x, y, z * TILE_SCALE + m_level.offset_z), Quaternion.Euler(0, rotationY, 0));
        if (isCombine) { go.transform.parent = m_mapFloor.transform; }
        else { go.transform.parent = m_mapObjects.transform; }
    }

    /// <summary>
    /// 合并地图物体
    /// </summary>
    private void CombineMeshes(GameObject obj, Material mat, string tag = "")
    {
        // The containers carry no MeshFilter of their own yet, so only the spawned tiles are
        // collected; an empty container yields an empty combined mesh.
        MeshFilter[] meshFilters = obj.GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        // Destroy only takes effect after the frame, so each tile's sharedMesh and transform are
        // still valid when read inside this loop.
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            // localToWorldMatrix bakes each tile's world position and rotation into the vertices,
            // which is correct only because the container sits at the origin with no rotation.
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            //销毁子物体
            Destroy(meshFilters[i].gameObject);
        }
        obj.AddComponent<MeshFilter>();
        obj.AddComponent<MeshCollider>();
        obj.AddComponent<MeshRenderer>();
        // One material covers every merged tile in the container, so all of them draw with the
        // same texture.
        obj.transform.GetComponent<Renderer>().material = mat;
        obj.transform.GetComponent<MeshFilter>().mesh = new Mesh();
        obj.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        // The collider shares the merged mesh, giving a single collider for the whole floor or
        // block layer.
        obj.transform.GetComponent<MeshCollider>().sharedMesh = obj.transform.GetComponent<MeshFilter>().mesh;
        obj.transform.GetComponent<MeshFilter>().mesh.RecalculateBounds();//重新计算边界框

        obj.transform.gameObject.SetActive(true);
        obj.isStatic = true;
        obj.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        // Tags are set only for these two names; any other tag argument leaves the object's tag
        // unchanged.
        if (tag == "Block")
        {
            obj.tag = "Block";
        }
        else if (tag == "Floor")
        {
            obj.tag = "Floor";
        }
    }

    public void SetTexture(int MapID)
    {
        // MapID is 1-based, so MapID 1 reads index 0. Each texture array needs at least MapID
        // entries, and a MapID of 0 or less throws. The materials are shared assets, so the change
        // reaches every renderer using them.
        mat_block.mainTexture = tex_block_world[MapID - 1];
        mat_floor.mainTexture = tex_floor_world[MapID - 1];
        mat_sea.mainTexture = tex_sea_world[MapID - 1];
    }
}
