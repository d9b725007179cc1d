/*
 * Contract for ships covering stats, shooting point, shooting, positioning and death.
 */
using UnityEngine;

public interface IShip{
	
	void SetStats();
	
	void SetShootingPoint();
	
	void StartShooting();
	
	void SetPosition(float x, float y);
	
	void StartPositioning();
	
	void Die();
	
	
	
}
