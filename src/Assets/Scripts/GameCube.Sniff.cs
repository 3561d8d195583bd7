/*
 * Drives a cube's short squash-and-bounce animations, its touch handling and its removal from the
 * board. Each frame CheckSniff uses _sniff to pick an animation that moves a scale amount between
 * fixed thresholds and writes it to the transform relative to the pose saved in _sniffOriPosition,
 * _sniffOriScale and _sniffOriRotate. StopSniff restores that pose and clears _sniff. OnPress
 * turns press and release into booster, prop, click or drag notifications to the GameEngine
 * singleton, and uses CheckDirection to classify the swipe. NotifyDestroyed and DiamondGather
 * report the cube's removal to the engine, launch any attached power object and follow-up bullets,
 * and destroy the cube's GameObject.
 */
using UnityEngine;
using System;


public partial class GameCube : MonoBehaviour {
	
	/// <summary>
	/// Advances the active animation by one step. Every mode except 6 keeps a direction flag and a
	/// phase counter. Phase 1 overshoots one way and then the other, phase 2 settles back to 1.0,
	/// and phase 3 is idle. A mode ends through StopSniff or by zeroing _sniff directly.
	/// </summary>
	private void CheckSniff()
	{
		// While the cube is pending a fall or destroy, or is moving, nothing is written. The
		// animation state is kept as it is and resumes once those flags clear.
		if(this._pendingFall || this._pendingDestroy || this._moving)
		{
			return;
		}
		if (this._sniff > 0)
		{
			switch(_sniff)
			{
			// Mode 6 rocks the cube by stepping _sniffHorAmt 0.05 per frame. The direction flips
			// once the amount passes ±_sniffHorAmtMax, so it swings back and forth without a time
			// limit.
			case 6:
				if(this._sniffFlag)
				{
					_sniffHorAmt += 0.05f;
					if(_sniffHorAmt > _sniffHorAmtMax)
					{
						_sniffFlag = !_sniffFlag;
					}
				}
				else
				{
					_sniffHorAmt -= 0.05f;
					if(_sniffHorAmt < -_sniffHorAmtMax)
					{
						_sniffFlag = !_sniffFlag;
					}
				}
				
				// The offset is added straight to the z component of the saved rotation quaternion
				// rather than applied as an angle.
				this.transform.transform.localRotation = new Quaternion(_sniffOriRotate.x, 
					_sniffOriRotate.y, 
					_sniffOriRotate.z + _sniffHorAmt, 
					_sniffOriRotate.w);
				
				// Only when the swing is within ±0.05 of centre, Random.Range(0, 4) picks from
				// 0–3, so each such frame has a 1-in-4 chance of ending the rocking.
				if(_sniffHorAmt < (1.0f/20) && _sniffHorAmt > (-1.0f/20))
				{
					if(UnityEngine.Random.Range(0, 4) == 1)
					{
						StopSniff();
					}
				}
				break;
			
			// Mode 1 grows at 3 per second until 1.16, shrinks until 0.92 and then enters phase 2.
			// In phase 2 it grows until 1.01 and stops. If phase 2 is running with the flag false,
			// it instead shrinks to 1.0 and stops. The step scales with Time.deltaTime, so the
			// duration does not depend on frame rate.
			case 1:
				if(sniffFallJumpDirection)
				{
					switch(sniffFallJumpScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffFallJumpWScaleAmt += 3.0f * Time.deltaTime;
						if(this.sniffFallJumpWScaleAmt >= 1.16f)
						{
							this.sniffFallJumpDirection = false;
							break;
						}
					break;
						
					case 2:
						this.sniffFallJumpWScaleAmt += 3.0f * Time.deltaTime;
						if(this.sniffFallJumpWScaleAmt >= 1.01f)
						{
							this.sniffFallJumpDirection = false;
							sniffFallJumpScaleTimes = 3;
							StopSniff();
							return;
						}
						break;
					}
				}
				else
				{
					switch(sniffFallJumpScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffFallJumpWScaleAmt -= 3.0f * Time.deltaTime;
						if(this.sniffFallJumpWScaleAmt <= 0.92f)
						{
							sniffFallJumpScaleTimes = 2;
							sniffFallJumpDirection = true;
						}
					break;
						
					case 2:
						this.sniffFallJumpWScaleAmt -= 3.0f * Time.deltaTime;
						if(this.sniffFallJumpWScaleAmt <= 1.0f)
						{
							sniffFallJumpScaleTimes = 3;
							sniffFallJumpDirection = true;
							StopSniff();
							return;
						}
					break;
					}
				}
				// Width follows the amount and height follows its mirror (2 - amount). At 1.16 the
				// cube is 1.16 wide and 0.84 tall relative to its saved scale.
				this.transform.transform.localScale = new Vector3(this._sniffOriScale.x 
				* sniffFallJumpWScaleAmt, this._sniffOriScale.y * (2 - sniffFallJumpWScaleAmt), this._sniffOriScale.z);
				
				{
					// The vertical offset is tileHeight × (1 - amount). An amount of 1.16 lowers
					// the cube by 0.16 tiles, and 0.92 raises it by 0.08 tiles. At 1.0 it sits at
					// its saved position.
					float additionHeight = GameEngine.GetInstance().tileHeight
					* (1 - sniffFallJumpWScaleAmt);
					this.transform.localPosition = 
						new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + additionHeight, this._sniffOriPosition.z);					
				}
				
				
				break;
			
			// Mode 2 runs the opposite way to mode 1, at 1 per second. Starting in phase 1 with
			// the flag true, the amount shrinks to 0.92, grows to 1.05, shrinks to 0.97 and grows
			// to 1.0, where StopSniff ends it. Because of the return, no scale is written on that
			// last frame.
			case 2:
				if(sniffSelectJumpDirection)
				{
					switch(sniffSelectJumpScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffSelectJumpWScaleAmt -= 1.0f * Time.deltaTime;
						if(this.sniffSelectJumpWScaleAmt <= 0.92f)
						{
							this.sniffSelectJumpDirection = false;
							sniffSelectJumpScaleTimes = 1;
							break;
						}
					break;
						
					case 2:
						this.sniffSelectJumpWScaleAmt -= 1.0f * Time.deltaTime;
						if(this.sniffSelectJumpWScaleAmt <= 0.97f)
						{
							this.sniffSelectJumpDirection = false;
							sniffSelectJumpScaleTimes = 2;
							break;
						}
					break;
					}
				}
				else
				{
					switch(sniffSelectJumpScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffSelectJumpWScaleAmt += 1.0f * Time.deltaTime;
						if(this.sniffSelectJumpWScaleAmt >= 1.05f)
						{
							sniffSelectJumpScaleTimes = 2;
							sniffSelectJumpDirection = true;
						}
					break;
						
					case 2:
						this.sniffSelectJumpWScaleAmt += 1.0f * Time.deltaTime;
						if(this.sniffSelectJumpWScaleAmt >= 1.0f)
						{
							sniffSelectJumpScaleTimes = 2;
							sniffSelectJumpDirection = true;
							StopSniff();
							return;
						}
					break;
					}
				}
				
				this.transform.transform.localScale = new Vector3(this._sniffOriScale.x 
				* sniffSelectJumpWScaleAmt, this._sniffOriScale.y * (2 - sniffSelectJumpWScaleAmt), this._sniffOriScale.z);
				
				{
					float additionHeight = GameEngine.GetInstance().tileHeight
						* (1 - sniffSelectJumpWScaleAmt);
					this.transform.localPosition = 
						new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + additionHeight, this._sniffOriPosition.z);					
				}
				break;
				
			// Mode 3 has the same shape as mode 2 with thresholds 0.84, 1.09 and 0.95. It moves a
			// fixed sniffStageJumpScaleStep per frame instead of per second, so its speed depends
			// on the frame rate.
			case 3:
				if(sniffStageJumpDirection)
				{
					switch(sniffStageJumpScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
						if(this.sniffStageJumpWScaleAmt <= 0.84f)
						{
							this.sniffStageJumpDirection = false;
							break;
						}
					break;
						
					case 2:
						this.sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
						if(this.sniffStageJumpWScaleAmt <= 0.95f)
						{
							this.sniffStageJumpDirection = false;
							break;
						}
					break;
					}
				}
				else
				{
					switch(sniffStageJumpScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
						if(this.sniffStageJumpWScaleAmt >= 1.09f)
						{
							sniffStageJumpScaleTimes = 2;
							sniffStageJumpDirection = true;
						}
					break;
						
					case 2:
						this.sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
						if(this.sniffStageJumpWScaleAmt >= 1.0f)
						{
							sniffStageJumpScaleTimes = 3;
							sniffStageJumpDirection = true;
							StopSniff();
							return;
						}
						break;
					}
				}
				
				// (amount + 1) / 2 halves the squash. An amount of 0.84 gives a width factor of
				// 0.92 and a height factor of 1.08.
				float jumpScale = this.sniffStageJumpWScaleAmt - (this.sniffStageJumpWScaleAmt - 1) / 2;
				this.transform.transform.localScale = new Vector3(this._sniffOriScale.x 
				* jumpScale, this._sniffOriScale.y * (2 - jumpScale), this._sniffOriScale.z);
				
				{
					// The lift uses the full amount, not the halved one. At 0.84 the cube rises
					// 0.16 tiles while its shape changes only by 0.08.
					float additionHeight = GameEngine.GetInstance().tileHeight
					* (1 - sniffStageJumpWScaleAmt);
					this.transform.localPosition = 
						new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + additionHeight, this._sniffOriPosition.z);					
				}
				break;
			
			// In mode 4, phase 1 grows 0.04 per frame to 1.14 and shrinks 0.04 per frame to 0.93.
			// Phase 2 grows at 3 per second to 1.04, then shrinks 0.04 per frame to 1.0 and stops.
			case 4:
				if(sniffDragSwipeDirection)
				{
					switch(sniffDragSwipeScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffDragSwipeWScaleAmt += 0.04f;
						if(this.sniffDragSwipeWScaleAmt >= 1.14f)
						{
							this.sniffDragSwipeDirection = false;
							break;
						}
					break;
						
					case 2:
						this.sniffDragSwipeWScaleAmt += 3.0f * Time.deltaTime;
						if(this.sniffDragSwipeWScaleAmt >= 1.04f)
						{
							this.sniffDragSwipeDirection = false;
							break;
						}
					break;
					}
					// Each growing frame also turns the cube 2 degrees about its local z axis.
					// sniffDragSwipMagicFlag picks the sign, and shrinking frames turn the other
					// way. StopSniff restores the saved rotation only when _backupedPos is set.
					this.transform.Rotate(new Vector3(0, 0, 1), ( sniffDragSwipMagicFlag ? 2 : -2));
				}
				else
				{
					switch(sniffDragSwipeScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffDragSwipeWScaleAmt -= 0.04f;
						if(this.sniffDragSwipeWScaleAmt <= 0.93f)
						{
							sniffDragSwipeScaleTimes = 2;
							sniffDragSwipeDirection = true;
						}
					break;
						
					case 2:
						this.sniffDragSwipeWScaleAmt -= 0.04f;
						if(this.sniffDragSwipeWScaleAmt <= 1.0f)
						{
							sniffDragSwipeScaleTimes = 3;
							sniffDragSwipeDirection = true;
							StopSniff();
							return;
						}
						break;
					}
					
					this.transform.Rotate(new Vector3(0, 0, 1), ( sniffDragSwipMagicFlag ? -2 : 2));
				}
				
				this.transform.transform.localScale = new Vector3(this._sniffOriScale.x 
				* sniffDragSwipeWScaleAmt, this._sniffOriScale.y * (2 - sniffDragSwipeWScaleAmt), this._sniffOriScale.z);
				
				{
					float additionHeight = GameEngine.GetInstance().tileHeight
						* (1 - sniffDragSwipeWScaleAmt);
					this.transform.localPosition = 
						new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + additionHeight, this._sniffOriPosition.z);					
				}
				break;
			
			// Mode 8 scales x and y uniformly to an absolute size, ignoring the saved scale and
			// position. It grows at 3 per second to 1.3, then shrinks back.
			case 8:
				if(sniffOutputIncreaseDirection)
				{
					switch(sniffOutputIncreaseScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffOutputIncreaseAmt += 3.0f * Time.deltaTime;
						if(this.sniffOutputIncreaseAmt >= (1 + 0.3f))
						{
							this.sniffOutputIncreaseDirection = false;
							break;
						}
					break;
						
					case 2:
					break;
					}
				}
				else
				{
					switch(sniffOutputIncreaseScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffOutputIncreaseAmt -= 3.0f * Time.deltaTime;
						// Reaching 1.0 ends this mode here: _sniff is zeroed and the scale is
						// forced to 1 without calling StopSniff.
						if(this.sniffOutputIncreaseAmt <= 1f)
						{
							this._sniff = 0;
							this.transform.transform.localScale = new Vector3(1, 1, 1);
							return;
						}
					break;
						
					case 2:
						break;
					}
				}
				
				this.transform.transform.localScale = new Vector3(1.0f * sniffOutputIncreaseAmt, 1.0f * sniffOutputIncreaseAmt, 1.0f);
				break;
			// Mode 7 squashes at 1.16 per second up to 1.2, then back down to 1.1.
			case 7:
				if(sniffDestroyScaleDirection)
				{
					switch(sniffDestroyScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffDestroyScaleAmt += 1.16f * Time.deltaTime;
						if(this.sniffDestroyScaleAmt >= 1.2f)
						{
							this.sniffDestroyScaleDirection = false;
							break;
						}
					break;
						
					case 2:
					break;
					}
				}
				else
				{
					switch(sniffDestroyScaleTimes)
					{
					case 3:
						break;
					
					case 1:
						this.sniffDestroyScaleAmt -= 1.16f * Time.deltaTime;
						// Ending at 1.1 only zeroes _sniff, so the last written squash (about 1.1
						// wide and 0.9 tall, lowered about 0.1 tiles) stays on the transform.
						if(this.sniffDestroyScaleAmt <= 1.1f)
						{
							this._sniff = 0;
							return;
						}
					break;
						
					case 2:
						break;
					}
				}
				
				this.transform.transform.localScale = new Vector3(this._sniffOriScale.x * this.sniffDestroyScaleAmt, this._sniffOriScale.y * (2 - this.sniffDestroyScaleAmt), this._sniffOriScale.z);
				
				{
					float additionHeight = GameEngine.GetInstance().tileHeight * (1 - sniffDestroyScaleAmt);
					this.transform.localPosition = new Vector3(this._sniffOriPosition.x, this._sniffOriPosition.y + additionHeight, this._sniffOriPosition.z);					
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Does nothing when no animation is active.
	/// </summary>
	public void StopSniff()
	{
		if (this._sniff > 0)
		{
			// For mode 8 this resets the scale and returns before _sniff is cleared. CheckSniff's
			// own mode 8 branch clears it when its shrink finishes.
			if(8 == _sniff)
			{
				this.transform.transform.localScale = new Vector3(1, 1, 1);
				return;
			}
			
			// The saved pose is restored only if _backupedPos is set. The scale is finally forced
			// to (1,1,1), replacing the saved scale assigned just before.
			if(this._backupedPos)
			{
				this.transform.localPosition = this._sniffOriPosition;
				this.transform.localScale = this._sniffOriScale;
				this.transform.localRotation = this._sniffOriRotate;
				this.transform.localScale = new Vector3(1, 1, 1);
			}
			
			this._sniff = 0;
		}
	}
	
	/// <summary>
	/// Gives the direction of the first touch's drag since the last recorded press, with the same
	/// codes as CheckDirection. Returns 0 when no finger is down.
	/// </summary>
	public int GetDragDirection()
	{
		int dragDirection = 0;
		if(Input.touchCount > 0)
		{   
			dragDirection = this.CheckDirection(this._touchStartPosition, Input.GetTouch(0).position);
		}
		return dragDirection;
	}
	
	/// <summary>
	/// Writes to the Unity log which of the engine's busy, flying and pause states are set, tagged
	/// with this cube's grid coordinates.
	/// </summary>
	private void TestFlags()
	{
		Debug.Log(" TestFlags [" + this._xCo+ "," + this._yCo + "] Enter==================" + "this._moving=" + this._moving);
		Debug.Log(" TestFlags  pendingdestroy" + this._pendingDestroy);
		if(GameEngine.GetInstance().HavePropsFlying())
		{
			Debug.Log(" TestFlags  HavePropsFlying");
		}
		if(GameEngine.GetInstance().HaveDestroyingCubes())
		{
			GameEngine.GetInstance().TestHaveDestroyingCubes();
			Debug.Log(" TestFlags  HaveDestroyingCubes");
		}
		
		if(GameEngine.GetInstance().HavePowerFlying() && !GameEngine.GetInstance().Splashing)
		{
			Debug.Log(" TestFlags  Splashing");
		}
		if(GameEngine.GetInstance().HavePowerFlying())
		{
			Debug.Log(" TestFlags  HavePowerFlying");
		}
		if(GameEngine.GetInstance().HaveEggFlying())
		{
			Debug.Log(" TestFlags  HaveEggFlying");
		}
		if(GameEngine.GetInstance().PowerAnimingFlag)
		{
			Debug.Log(" TestFlags  PowerAnimingFlag");
		}
		if(GameEngine.GetInstance().HaveBeansFlying())
		{
			Debug.Log(" TestFlags  HaveBeansFlying");
		}
		if(GameEngine.GetInstance().SplashingCubes)
		{
			Debug.Log(" TestFlags  SplashingCubes");
		}
		if(GameEngine.GetInstance().IsGamePause())
		{
			Debug.Log(" TestFlags  IsGamePause");
		}
		if(GameEngine.GetInstance().DestroyingCubes)
		{
			Debug.Log(" TestFlags  DestroyingCubes");
		}
		if(GameEngine.GetInstance().HaveMuskMoving())
		{
			Debug.Log(" TestFlags  HaveMuskMoving");
		}
		if(GameEngine.GetInstance().IsViewWindowMoving())
		{
			Debug.Log(" TestFlags  IsViewWindowMoving");
		}
		Debug.Log(" TestFlags  Leave==================");
	}
	
	/// <summary>
	/// Receives true on touch down and false on release. Boosters and props act only on release;
	/// the normal path records the press and then reports a tap or drag on release.
	/// </summary>
	private void OnPress(bool press)
	{
		
		// Any of these engine states, a won stage, or this cube moving or covered makes the cube
		// ignore input entirely, including any release that would clear _press.
		if(GameEngine.GetInstance().DestroyingCubes)
		{
			GameEngine.GetInstance().PrintDebugMessage("[" + this._xCo + "," + this._yCo + "] OnPress   DestroyingCubes");
			return;
		}
		
		if (GameEngine.GetInstance().HaveMuskMoving())
		{
			return;
		}
		
			
		if (GameEngine.GetInstance().IsViewWindowMoving())
		{
			return;
		}
		
		if(StageManager.GetInstance().CheckVictory())
		{
			return;
		}
		
		if (this._moving)
		{
			GameEngine.GetInstance().PrintDebugMessage("[" + this._xCo + "," + this._yCo + "] OnPress   this._moving");
			return;
		}
		
		if(this._covered)
		{
			GameEngine.GetInstance().PrintDebugMessage("[" + this._xCo + "," + this._yCo + "] OnPress   _covered");
			return;
		}
		
		// Active boosters are checked first, then props. A cube for which IsNonBoosterCanUse is
		// true skips each of these branches and falls through to the chain, musk and normal
		// handling.
		if(GameBottomBannerView.GetInstance().Boost1Pressed && !IsNonBoosterCanUse())
		{
			if(!press)
			{
				// Spawns the bullet as a sibling at the cube's position and aims it at this cube.
				// It then clears the booster selection and consumes booster 1.
				GameObject boost2Bullet = (GameObject) Instantiate(boost2BulletPrefab);
				boost2Bullet.transform.parent = this.transform.parent;
				boost2Bullet.transform.localPosition = this.transform.localPosition;
				(boost2Bullet.GetComponent(typeof(Boost2BulletScript)) as Boost2BulletScript).TargetCube = this;
				GameBottomBannerView.GetInstance().ResetAllBoosters();
				GameBottomBannerView.GetInstance().UseBoost(1);
				GameEngine.GetInstance().HideGameBackgroundParticle();
			}
		}
		else if(GameBottomBannerView.GetInstance().Boost2Pressed && !IsNonBoosterCanUse())
		{
			if(!press)
			{
				// Boosters 2 and 3 are handed to the engine at this cell. Only booster 3 passes
				// the cube's type.
				GameEngine.GetInstance().InvokeMagicBoosterAt(2, this._xCo, this._yCo, 0);
			}
		}
		else if(GameBottomBannerView.GetInstance().Boost3Pressed && !IsNonBoosterCanUse())
		{
			if(!press)
			{
				GameEngine.GetInstance().InvokeMagicBoosterAt(3, this._xCo, this._yCo, this._type);
			}
		}
		else if((GamePropsPanel.GetInstance().Prop1Pressed || GamePropsPanel.GetInstance().Prop5Pressed) && !IsNonBoosterCanUse())
		{
			if(!press)
			{
				// Prop 1 takes precedence if both prop flags are set. Whichever prop is chosen is
				// spawned at this cell and told its coordinates, then consumed and its button
				// reset.
				int propType = GamePropsPanel.GetInstance().Prop1Pressed ? 1 : 5;
				GameObject prop = (GameObject) Instantiate(propType == 1 ? GameEngine.GetInstance().props1Prefab : GameEngine.GetInstance().props5Prefab);
				prop.transform.parent = this.transform.parent;
				prop.transform.localPosition = this.transform.localPosition;
				if(propType == 1)
				{
					(prop.GetComponent(typeof(Props1Script)) as Props1Script).SetXY(this._xCo, this._yCo);
				}
				else
				{
					(prop.GetComponent(typeof(Props5Script)) as Props5Script).SetXY(this._xCo, this._yCo);
				}
				GamePropsPanel.GetInstance().UseProp(propType);
				GamePropsPanel.GetInstance().ResetPropsButton();
			}
		}
		else if(IsChained())	
		{
			// Chained and musked cubes accept no normal press or release.
			GameEngine.GetInstance().PrintDebugMessage("[" + this._xCo + "," + this._yCo + "] OnPress   IsChained");
			return;
		}
		else if(IsMusked())
		{
			GameEngine.GetInstance().PrintDebugMessage("[" + this._xCo + "," + this._yCo + "] OnPress   IsChained");
			return;
		}
		else
		{
			// Reads the first touch, so this path relies on an active touch. The start position is
			// kept for measuring the drag on release.
			if(press)
			{
				this._press = true;
				this._touchStartPosition = Input.GetTouch(0).position;
				GameEngine.GetInstance().NotifyCubePress(this._xCo, this._yCo, this, this._touchStartPosition);
			}
			else
			{
				// A release counts only if this cube saw the press. CheckDirection then turns the
				// touch's total travel into a direction code.
				if(this._press)
				{
					int dragDirection = this.CheckDirection(this._touchStartPosition, Input.GetTouch(0).position);
					// A cube already pending destruction does not report the release or the drag.
					if(!this._pendingDestroy)
					{
						GameEngine.GetInstance().NotifyCubeRelease(this._xCo, this._yCo);
						GameEngine.GetInstance().NotifyCubeDragged(this._xCo, this._yCo, dragDirection,  this.gameObject);
					}
					// A tap (direction 0) is reported as a click even when a drag with direction 0
					// was just sent, and even while the cube is pending destruction.
					if(dragDirection <= 0)
					{
						GameEngine.GetInstance().NotifyClickCube(this._xCo, this._yCo, this.gameObject);
					}
				}
				// Cleared on every release that reaches this branch, so the next release needs a
				// fresh press.
				this._press = false;
			}
		}
		
		return;
	}

	
	/// <summary>
	/// Returns 0 for moves under 8 units. Otherwise it returns 4 or 3 for a mostly rightward or
	/// leftward move, and 1 or 2 for up (+y) or down. Ties between |x| and |y| count as vertical.
	/// For example, (100,100) to (90,120) gives a delta of (-10,20), length about 22.4, so the
	/// result is 1.
	/// </summary>
	private int CheckDirection(Vector3 start, Vector3 end)
	{
		Vector3 dis = end - start;
		int result = 0;
		if(dis.magnitude < 8)
		{
			result = 0;
		}
		else
		{
			if(Mathf.Abs(dis.x) > Mathf.Abs(dis.y))
			{
				if(dis.x > 0)
				{
					result = 4;
				}
				else
				{
					result = 3;
				}
			}
			else
			{
				if(dis.y > 0)
				{
					result = 1;
				}
				else
				{
					result = 2;
				}
			}
		}
		
		return result;
	}
	
	private void DestroyByChui()
	{		
	}
	
	/// <summary>
	/// Returns false only when needCheckOverlap is set and another cube already raised the engine's
	/// per-frame destroy flag. Otherwise it reports the destruction and returns true.
	/// </summary>
	private bool NotifyDestroyed(bool needCheckOverlap = false)
	{
		// The type is captured up front because it picks the trapped-fruit target after the
		// GameObject has been destroyed.
		int targetNum = this._type;
		
		
		if(needCheckOverlap)
		{
			if(GameEngine.GetInstance().DestroyCubeCurrentFrameFlag)
			{
				return false;
			}
		}
		// Set on every call that gets past the check, so later overlap-checked calls see it.
		GameEngine.GetInstance().DestroyCubeCurrentFrameFlag = true;
		
		
		// With the default argument this runs the attack and NotifyDestroying path, not the
		// disappear animation.
		this.InvokeDestroyEffect();
		
		// These types, and cubes destroyed by power, get type-specific notifications. Type 27 also
		// sets the engine's BugDestroyed flag.
		if (this._type == 24 || this.HaveDestroyedByPower || this._type == 747 || this._type == 745
			|| this._type == 27 || this._type == 65)
		{
			if(this._type == 27)
			{
				GameEngine.GetInstance().BugDestroyed = true;
				GameEngine.GetInstance().NotifyBugDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY);
			}
			else if(this._type == 65)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY);
			}
			else if(this._type == 24)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY);
			}
			else if(this._type == 747)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY);
			}
			else if(this._type == 745)
			{
				GameEngine.GetInstance().NotifyBallDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY);
			}
			else if(this.Selected || this.HaveDestroyedByPower)
			{
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY, false);
			}
			else
			{
				GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY, false);
			}
		}
		else if(this.HaveDestroyedByPower)
		{
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY, false);
		}
		else
		{
			// Only a cube outside the listed types that was not destroyed by power reports with
			// the final flag set to true.
			GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY, true);
		}
		

		// Any attached power object is moved under the engine's power panel with its z reset to 0,
		// so it survives this cube's destruction and flies to a random fruit.
		if(this._cubePowerObj != null)
		{
			this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0);
			(this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
		}
		
		// Unity defers destruction to the end of the frame, so this.transform is still readable
		// below for the bullet's parent and position.
		Destroy(this.gameObject);
		
		// 纠结的果实？
		GameObject trappedTarget = GameEngine.GetInstance().GetRandomTrappedTarget(targetNum);
		// When the engine returns a trapped target for this type, a bullet is launched from the
		// cube's position toward it.
		if(trappedTarget != null)
		{
			GameObject fruitTrappedBullet = (GameObject) Instantiate(fruitTrappedBulletPrefab);
			fruitTrappedBullet.transform.parent = this.transform.parent;
			fruitTrappedBullet.transform.localScale = new Vector3(1, 1, 1);
			fruitTrappedBullet.transform.localPosition = this.transform.localPosition;
			(fruitTrappedBullet.GetComponent(typeof(FruitTrappedBulletScript)) as FruitTrappedBulletScript).FlyToFruit(trappedTarget);
		}
		
		return true;
	}	
	
	/// <summary>
	/// Marks the cube as pending a diamond gather and restarts its frame counter at 0.
	/// </summary>
	public void PendingDiamondGather()
	{
		this._pendingDiamondGather = true;
		this._pendingDiamondFrameIndex = 0;
	}
	
	public void DiamondGather()
	{
		// Only type 64 is gathered. Any other type logs its type and is left untouched.
		if(this._type != 64)
		{
			Debug.Log("GameCube  DiamondGather   type is not 100: type=" + this._type);
			return;
		}
		
		// The diamond count is reduced and the flying-bullet count raised before any target is
		// found.
		GameEngine.GetInstance().CurrentDiamondNum--;
		
		
		// The bullet is parented to the cube's grandparent and placed at the cube's world
		// position, shifted 0.1 in z.
		GameObject giftBullet = (GameObject) Instantiate(GatherBulletPrefab);
		giftBullet.transform.parent = this.transform.parent.parent;
		giftBullet.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		giftBullet.transform.localScale = new Vector3(1, 1, 1);
		
		GameEngine.GetInstance().FlyingGatherBulletNum++;
		
		// Expects a child named "s" that holds a UISprite. That sprite's name and depth (50) are
		// set here.
		UISprite uisprite = giftBullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		uisprite.spriteName = "CubeDiamondGather";
		uisprite.depth = 50;
		
		// Slots 1–4 are scanned, and the first one whose gather type is 64 sets the bullet's
		// target and type. If none matches, the target is not set.
		for (int r = 1; r <= 4; r++)
		{
			if (64 == StageManager.GetInstance().GetGatherType(r))
			{
				GatherBullet gb = giftBullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				Transform target = null;
				switch (r)
				{
					case 1: target = GameTopBannerView.GetInstance()._gatherFruit1.transform; break;
					case 2: target = GameTopBannerView.GetInstance()._gatherFruit2.transform; break;
					case 3: target = GameTopBannerView.GetInstance()._gatherFruit3.transform; break;
					case 4: target = GameTopBannerView.GetInstance()._gatherFruit4.transform; break;
				}
				gb.targetTransform = target;
				gb.cubeType = this._type;
				break;
			}
		}

		// Reports the removal with the final flag set to false and launches any power object the
		// same way NotifyDestroyed does, then destroys the cube.
		GameEngine.GetInstance().NotifyCubeDestroyed(this._xCo, this._yCo, this.gameObject, this._lastCOX, this._lastCOY, false);
		
		if(this._cubePowerObj != null)
		{
			this._cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			this._cubePowerObj.transform.localPosition = new Vector3(this._cubePowerObj.transform.localPosition.x, this._cubePowerObj.transform.localPosition.y, 0);
			(this._cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript).FlyToRandomFruit();
		}
		
		Destroy(this.gameObject);
	
	}
	
	/// <summary>
	/// Always returns false. With destroying set, it hides the background sprite, plays the
	/// disappear particle and removes the fish sprites. Otherwise it triggers the cube's attack and
	/// tells the engine this cell is destroying, passing a null GameObject.
	/// </summary>
	private bool InvokeDestroyEffect(bool destroying = false) 
	{
		GameObject alterGo = null;
		if (destroying)
		{
			if (this._cubeBackgroundSprite != null) 
			{
				this._cubeBackgroundSprite.alpha = 0.0f;
			}	
			this.DisplayCubeDisappearAnim();
			this.DestroyFishCubeSprites();
			return false;
		}
		else
		{
			this.InvokeCubeAttack();
			GameEngine.GetInstance().NotifyDestroying(this._xCo, this._yCo, alterGo);
			return false;
		}
	}
	
	//小特效
	public void DisplaySuperPowerLightAnim()
	{
		// Spawns the light prefab as a sibling at the cube's local position. Nothing here removes
		// it.
		GameObject boost2Bullet = (GameObject) Instantiate(superPowerLightPrefab);
		boost2Bullet.transform.parent = this.transform.parent;
		boost2Bullet.transform.localPosition = this.transform.localPosition;
	}
	
	private void DisplayCubeDisappearAnim()
	{
		GameObject cubeDisappearParticle = null;
		// Only types 1–6 have a disappear particle. Any other type spawns nothing and returns
		// early.
		switch(this._type)
		{
		case 1:
			cubeDisappearParticle = (GameObject) Instantiate(DestroyEffectCube1);
			break;
		case 2:
			cubeDisappearParticle = (GameObject) Instantiate(DestroyEffectCube2);
			break;
		case 3:
			cubeDisappearParticle = (GameObject) Instantiate(DestroyEffectCube3);
			break;
		case 4:
			cubeDisappearParticle = (GameObject) Instantiate(DestroyEffectCube4);
			break;
		case 5:
			cubeDisappearParticle = (GameObject) Instantiate(DestroyEffectCube5);
			break;
		case 6:
			cubeDisappearParticle = (GameObject) Instantiate(DestroyEffectCube6);
			break;
		}
		
		if(null == cubeDisappearParticle)
		{
			return;
		}
		// The particle is placed at the cube's world position shifted 0.1 in z, with unit local
		// scale.
		cubeDisappearParticle.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		cubeDisappearParticle.transform.localScale = new Vector3(1, 1, 1);
	}
}
