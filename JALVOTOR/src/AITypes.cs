/*
 * Enumerations naming the modes and states an AI unit can be set to, covering navmesh use, team,
 * tracker state, aggression, attack style, buoyancy, gravity and maneuvers.
 */
using System;

public enum NavMeshUsageType {
	basicGroundEnemy = 0,
	tracker = 1,
	basicGroundEnemyCanUseNavmeshForAggro = 2,
}

public enum Team {
	nature = 0,
	bandits = 1,
}

public enum TrackerAIState {
	basicGroundEnemyState = 0,
	trackerState = 1,
	usingNavMeshForAgro = 2,
	attacking = 3,
	wandering = 4,
}

/// <summary>
/// Marked Serializable, as is maneuverTypes below. The other enums here do not carry the attribute.
/// </summary>
[Serializable]
public enum aggressionType {
	aggressive = 0,
	tame = 1,
	random = 2,
	projectile = 3,
}

public enum attackType {
	dash = 0,
	stop = 1,
	stopAndDodge = 2,
}

public enum buoyancy {
	floatUp = 0,
	matchTarget = 1,
	sink = 2,
}

public enum gravityType {
	normal = 0,
	floatAbove = 1,
	followTarget = 2,
}

[Serializable]
public enum maneuverTypes {
	none = 0,
	circleLeft = 1,
	circleRight = 2,
	keepDistance = 3,
	flyUp = 4,
	random = 5,
}
