/*
 * Builds a level from a WorkOrderData. It looks up map, environment and character data, puts
 * level-editor materials onto the environment, and loads the map generator. It then applies the
 * vehicle upgrade levels and, in play mode only, sets up the stack and resets vehicle and stack.
 * The last dispatched order is kept so Reset can replay it.
 */
using UnityEngine;

public class LevelEditorWorkOrderDispatcher : MonoBehaviour
{
    public VehicleManager          m_vehicleManager;
    public StackManager            m_stackManager;
    public MapGenerator            m_mapGenerator;
    public EnvironmentRepository    m_environmentRepository;
    public MapDataRepository        m_mapRepository;
    public StackData                m_stackRepository;
    public LevelEditorMatRepository m_levelEditorMatRepository;
    public CharacterData            m_characterData;
    
    private WorkOrderData           m_workOrderData;

    public void Reset()
    {
        // Before any successful Dispatch the stored order is null, so this does nothing.
        Dispatch(m_workOrderData);
    }
    
    public void Dispatch(WorkOrderData a_workOrderData)
    {
        if (a_workOrderData == null)
        {
            return; //Needs work order for dispatcher to function
        }
        
        m_workOrderData = a_workOrderData;

        //Setup map info
        MapData              mapData = m_mapRepository.GetMapDataByID(a_workOrderData.MapID);

        //Setup environment info
        EnvironmentData      environmentData = m_environmentRepository.GetEnvironmentByType(a_workOrderData.EnvironmentType);
        LevelEditorMatData   matData = m_levelEditorMatRepository.GetEnvironmentByType(a_workOrderData.EnvironmentType);
        
        // Level-editor materials for the same environment type replace the environment's materials
        // before the map is loaded.
        environmentData.FinishMaterial      = matData.FinishMaterial;
        environmentData.StartMaterial       = matData.StartMaterial;
        environmentData.TopMaterial         = matData.TopMaterial;
        environmentData.FrontMaterial       = matData.FrontMaterial;
        environmentData.FrontStartMaterial  = matData.FrontStartMaterial;
        
        // Index 0 takes the background and index 1 the midground, so the environment needs at
        // least two scrolling backgrounds.
        environmentData.ScrollingBackgroundsData[0].Material = matData.BackgroundMaterial;
        environmentData.ScrollingBackgroundsData[1].Material = matData.MidgroundMaterial;

        // Activated before Load is called on it.
        m_mapGenerator.gameObject.SetActive(true);
        
        Character character = m_characterData.GetCharacterByName(m_workOrderData.CharacterName);
        CharacterSpriteData characterSpriteData = new CharacterSpriteData()
        {
            CharacterSprite = character.Sprite,
            HouseSprite = character.HouseSprite
        };
        
        m_mapGenerator.Load(environmentData, mapData, characterSpriteData);
        
        //Setup vehicle info
        m_vehicleManager.gameObject.SetActive(true);
        m_vehicleManager.SetEngineUpgradeLevel(a_workOrderData.CarEngineLevel);
        m_vehicleManager.SetGripUpgradeLevel(a_workOrderData.CarGripLevel);
        m_vehicleManager.SetHandlingUpgradeLevel(a_workOrderData.CarHandlingLevel);
        m_vehicleManager.SetSuspensionUpgradeLevel(a_workOrderData.CarSuspensionLevel);

        // Outside play mode, setup stops after the map and vehicle, so no stack is built.
        if (Application.isPlaying == false)
        {
            return;
        }
        
        //setup stack info
        Stack stackConfig = m_stackRepository.GetStackByID(a_workOrderData.StackID);
        
        m_stackManager.gameObject.SetActive(true);
        m_stackManager.SetupStack(stackConfig, -1, false);
        
        // Both resets run after the stack is set up, with the vehicle first.
        m_vehicleManager.Reset();
        m_stackManager.Reset();
    }
}
