/*
 * Runs a once-per-level chance of placing a single lost package at one of the reported spawn
 * points, and turns a collected package into a consumable when the delivery is processed. Spawn
 * points arrive through a static event, and collection arrives through the package's
 * vehicle-collision event. The lock state is worked out from whether the slot item is owned, the
 * saved challenge state and the number of consumables owned. Claiming the challenge spends every
 * owned consumable and locks it until a balance-defined number of seconds has passed; Update
 * counts that time down and unlocks it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LostPackageManager : MonoBehaviour
{
	#region VARIABLE DECLARATION

	/// <summary>
	/// Positions gathered from LostPackageSpawnPoint events; Reset replaces the list, so points
	/// reported before Start runs are discarded.
	/// </summary>
	private List<Vector3> m_spawnPoints;

	[SerializeField]
	private GameObject m_lostPackagePrefab;
	[SerializeField]
	private TransactionManager m_transactionManager;

	private GameObject m_lostPackage;
	private float packageYOffset;
	private bool m_isPackageCollected;

	private GameConfigService m_gameConfigService;
	private GameBalanceService m_gameBalanceService;
	private GamePlayerService m_gamePlayerService;

	/// <summary>
	/// Refreshed only by GetLockState, UpdateLockState and the unlock in UpdateLockedState;
	/// SpawnLostPackage and ClaimChallenge read whatever value was last stored.
	/// </summary>
	private LockState m_lockState;

	/// <summary>
	/// Last whole-second elapsed value sent to the UI, used so the countdown message goes out once
	/// per second rather than every frame.
	/// </summary>
	private float m_previousTimeSeconds;

	private MessageService m_messageService;

	private bool m_hasSpawned;

	#endregion // VARIABLE DECLARATION

	#region UNITY METHODS

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService> ();
		m_gameBalanceService = ServiceLocator.GetService<GameBalanceService> ();
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService> ();
		m_messageService = ServiceLocator.GetService<MessageService> ();
	}

	private void Start()
	{
		// A single package instance is reused for every spawn; it is only moved and toggled, never
		// destroyed.
		m_lostPackage = Instantiate(m_lostPackagePrefab, Vector3.zero, Quaternion.identity);
		m_lostPackage.transform.parent = transform;
		m_lostPackage.SetActive (false);

		// Reset touches m_lostPackage, so it is only valid once the instance above exists.
		Reset ();
	}

	private void OnEnable()
	{
		LostPackageSpawnPoint.OnSpawnPointPlaced += OnSpawnPointPlaced;
		LostPackage.OnVehicleCollision += OnVehicleCollision;
	}

	private void OnDisable()
	{
		LostPackageSpawnPoint.OnSpawnPointPlaced -= OnSpawnPointPlaced;
		LostPackage.OnVehicleCollision -= OnVehicleCollision;
	}
		
	#endregion // UNITY METHODS

	#region PUBLIC METHODS

	public void SpawnLostPackage()
	{
		// The flag is set before the lock and chance checks, so a failed roll still uses up the
		// one attempt until the next Reset.
		if (m_hasSpawned)
		{
			return;
		}
		m_hasSpawned = true;

		if (m_lockState != LockState.UNLOCKED)
		{
			return;
		}

		float chanceToSpawn = m_gameBalanceService.Data.LostBoxChallengeSpawnChancePercentage;

		// Random.value lies between 0 and 1, so the balance value is compared as a fraction; for
		// example, 0.3 spawns on a roll of 0.2 but not on 0.5.
		float randomValue = Random.value;
		if (randomValue > chanceToSpawn)
		{
			return;
		}

		if (m_spawnPoints.Count > 0)
		{
			int spawnPointIndex = Random.Range (0, m_spawnPoints.Count);
			Vector3 spawnPoint = m_spawnPoints[spawnPointIndex];
			Vector3 spawnPos = new Vector3 (spawnPoint.x, spawnPoint.y, spawnPoint.z);

			m_lostPackage.SetActive (true);
			m_lostPackage.transform.position = spawnPos;
			m_isPackageCollected = false;
		}
	}

	/// <summary>
	/// Reset the sequence to start. Call this between levels!
	/// </summary>
	public void Reset()
	{
		// Besides clearing spawn points, this hides any uncollected package and forgets an
		// undelivered collected one.
		m_lostPackage.SetActive (false);
		m_spawnPoints = new List<Vector3>();
		m_isPackageCollected = false;
		m_hasSpawned = false;
	}

	public bool HasLostBox()
	{
		return m_isPackageCollected;
	}

	public void ProcessDelivered()
	{
		// Adds one LostPackage consumable per delivered package and then clears the flag, so a
		// second call adds nothing.
		if (m_isPackageCollected)
		{
			// add item to purchase later
			GCGameItemReference item = m_gameConfigService.GameConfig.LostPackage;
			GCConsumableGameItem consumableGameItem = (GCConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(item.m_itemID);
			m_gameConfigService.GameItemConfig.PurchaseConsumableItem(consumableGameItem, null, 1, true, false);
			m_isPackageCollected = false;
		}
	}

	public string GetLostPackageWidgetText()
	{
		string currentBoxes = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<LostPackageConsumable> ().ToString();
		return currentBoxes + "/" + m_gameBalanceService.Data.LostBoxChallengeAmount;
	}

	public void ClaimChallenge(LockState a_lockState)
	{
		if (m_lockState == LockState.AVAILABLE)
		{
			int numLostPackageConsumables = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<LostPackageConsumable> ();
			// Spends the whole owned stack, not just the required amount; the lock start time is
			// stored as UTC file time for UpdateLockedState.
			m_transactionManager.SpendAmountOfItem<LostPackageConsumable> (numLostPackageConsumables, Origin.CLAIM_LOST_PACKAGE, true);
			m_lockState = LockState.LOCKED;
			m_gamePlayerService.Data.LostBoxChallengeState = (int)m_lockState;
			m_gamePlayerService.Data.LostBoxChallengeLockStartTime = System.DateTime.UtcNow.ToFileTimeUtc ();
			m_gamePlayerService.Save ();
		}
	}

	public LockState GetLockState()
	{
		m_lockState = GetState ();
		return m_lockState;
	}

	public void UpdateLockState()
	{
		m_lockState = GetState ();
	}

	#endregion // PUBLIC METHODS

	#region EVENT HANDLERS

	private void OnSpawnPointPlaced(LostPackageSpawnPoint a_spawnPoint)
	{
		if (m_spawnPoints == null)
		{
			m_spawnPoints = new List<Vector3> ();
		}
		m_spawnPoints.Add (a_spawnPoint.transform.position);
	}

	private void OnVehicleCollision(LostPackage a_package)
	{
		// Hides the shared instance; the flag stays set until ProcessDelivered or Reset.
		m_isPackageCollected = true;
		m_lostPackage.SetActive (false);
	}

	#endregion // EVENT HANDLERS

	#region PRIVATE METHODS

	private void Update()
	{
		CheckChallengeStatus ();
	}

	private void CheckChallengeStatus()
	{
		if (m_lockState == LockState.LOCKED)
		{
			UpdateLockedState ();
		}
	}

	/// <summary>
	/// A LOCKED saved state is returned unchanged so that only the timer in UpdateLockedState can
	/// release it; otherwise, with 5 required and 5 owned the result is AVAILABLE, and with 4 owned
	/// it is UNLOCKED.
	/// </summary>
	private LockState GetState()
	{
		string id = m_gameConfigService.GameConfig.LostPackageSlot.m_itemID;
		bool slotPurchased = m_gameConfigService.GameItemConfig.IsItemOwned (id);

		if (!slotPurchased)
		{
			return LockState.UNAVAILABLE;
		}

		LockState currentState = (LockState)m_gamePlayerService.Data.LostBoxChallengeState;

		if (currentState != LockState.LOCKED)
		{
			int numLostBoxConsumables = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<LostPackageConsumable>();
			int numLostBoxesRequired = m_gameBalanceService.Data.LostBoxChallengeAmount;
			if (numLostBoxConsumables >= numLostBoxesRequired)
			{
				return LockState.AVAILABLE;
			}
			else
			{
				return LockState.UNLOCKED;
			}
		}
		return currentState;
	}

	private void UpdateLockedState()
	{
		int challengeLockTime = m_gameBalanceService.Data.LostBoxChallengeUnlockTimeSeconds;
		// Elapsed time is measured against the saved UTC file time, so the countdown continues
		// across sessions.
		int timePassedSeconds = (int)(System.DateTime.UtcNow - System.DateTime.FromFileTimeUtc(m_gamePlayerService.Data.LostBoxChallengeLockStartTime)).TotalSeconds;

		if (m_previousTimeSeconds != timePassedSeconds)
		{
			m_previousTimeSeconds = timePassedSeconds;
			int timeRemaining = challengeLockTime - timePassedSeconds;
			// For example, a lock time of 3600 with 100 seconds passed gives 3500, which is sent
			// as "00:58:20".
			string newTimeString = System.TimeSpan.FromSeconds (timeRemaining).ToString();
			object[] parameters = new object[] { newTimeString };
			m_messageService.Send ("UPDATE_LOST_BOX_TIME", parameters);
		}

		// Saves the unlocked state so that GetState no longer returns LOCKED on the next query.
		if (timePassedSeconds >= challengeLockTime)
		{
			m_lockState = LockState.UNLOCKED;
			m_gamePlayerService.Data.LostBoxChallengeState = (int)m_lockState;
			m_gamePlayerService.Save ();
			object[] parameters = new object[] { };
			m_messageService.Send ("UPDATE_LOST_PACKAGE_UI", parameters);
		}
	}

	#endregion // PRIVATE METHODS
}
