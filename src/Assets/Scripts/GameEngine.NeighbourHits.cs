/*
 * Partial GameEngine members that act on the special cube occupying one board cell, spawn visual
 * effects at a world position, and keep two counters of flying gather bullets. Each *WithTarget
 * method finds the cube at (xCo, yCo) in one of two ways, chosen by _userCubesReflection. When the
 * flag is false it scans allCubes for a cube whose GetPrevX/GetPrevY equal the coordinates. When
 * it is true it bounds-checks against row and colum and reads the cubesTypeReflection and
 * cubesScriptReflection grids directly. In either case the cube is destroyed or downgraded only if
 * it reports the kind the method looks for. The effect methods instantiate a prefab under
 * _gamePanel with unit local scale, 0.1 nearer on z than the given world position, and some also
 * play a sound.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

 /// <summary>
 /// Acts on the cube at (xCo, yCo) only if it reports IsEggyCube, calling DestroyMeByPower(false)
 /// on it; a cube of any other kind at that cell is left alone.
 /// </summary>
 private void GrowEggyWithTarget(int xCo, int yCo) {
        // On the scan path the grids are never read and coordinates are not range-checked, so an
        // off-board cell simply matches no cube instead of returning early.
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                // Every object in allCubes is expected to carry a GameCube component, since the
                // result is used without a null check on the next line.
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                // The match uses the cell recorded in GetPrevX/GetPrevY rather than the object's
                // transform, so a cube counts as being at the cell it last reported.
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsEggyCube()) {
                    // Pan, bowling and bear cubes are passed true here, while this and most other
                    // single-cell kinds are passed false.
                    gameCube.DestroyMeByPower(false);
                    // Stopping at the first match means at most one cube is acted on per call,
                    // even if two cubes report the same cell.
                    break;
                }
            }
        } else {
            // x is checked against row and y against colum, matching the [x, y] order used to
            // index both grids. With row = 9, for example, xCo = -1 or xCo = 9 returns here before
            // indexing would throw.
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            // A cell needs a positive type value and a non-null script before it is touched. The
            // && short-circuits, so the script grid is read only for cells whose type is above
            // zero.
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsEggyCube()) {
                    gc.DestroyMeByPower(false);
                }
            }
        }    
    }

    /// <summary>
    /// Same lookup as GrowEggyWithTarget, but acts only on a cube reporting IsBallSpotCube, calling
    /// DestroyMeByPower(false).
    /// </summary>
    private void GrowBallSpotWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsBallSpotCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
         } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsBallSpotCube()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Same lookup again, acting only on a cube reporting IsEggyPotCube, with
    /// DestroyMeByPower(false).
    /// </summary>
    private void GrowEggyPotWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsEggyPotCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsEggyPotCube()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Handles pans that cover several cells. A hit on a part cell is redirected by recursion
    /// toward the cell whose cube reports IsPanCube: a top part moves to x - 1, a right part to y -
    /// 1, and a top-right part to (x - 1, y - 1). For example, a hit at (5, 3) on a top-right part
    /// recurses to (4, 2). Each step lowers x, y or both, so the chain ends. The pan itself is
    /// destroyed with true only when IsPanOfCubeType(cubeType) holds.
    /// </summary>
    public void GrowPanWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo) {
                    // The part checks run before IsPanCube, so a cube reporting both a part flag
                    // and IsPanCube is treated as a part and redirected.
                    if (gameCube.IsPanTopCube()) {
                        // The break after each recursive call ends the scan whether or not the
                        // redirected cell held a matching pan.
                        GrowPanWithTarget(xCo - 1, yCo, cubeType);
                        break;
                    } else if (gameCube.IsPanRightCube()) {
                        GrowPanWithTarget(xCo, yCo - 1, cubeType);
                        break;
                    } else if (gameCube.IsPanTopRightCube()) {
                        GrowPanWithTarget(xCo - 1, yCo - 1, cubeType);
                        break;
                    } else if (gameCube.IsPanCube()
                        && true == gameCube.IsPanOfCubeType(cubeType)) {
                        gameCube.DestroyMeByPower(true);
                        break;
                    }
                }
            }
        } else {
            // Out-of-range coordinates reached through recursion, such as x - 1 from row 0, stop
            // here in reflection mode.
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsPanTopCube()) {
                    GrowPanWithTarget(xCo - 1, yCo, cubeType);
                } else if (gc.IsPanRightCube()) {
                    GrowPanWithTarget(xCo, yCo - 1, cubeType);
                } else if (gc.IsPanTopRightCube()) {
                    GrowPanWithTarget(xCo - 1, yCo - 1, cubeType);
                } else if (gc.IsPanCube() && gc.IsPanOfCubeType(cubeType)) {
                    gc.DestroyMeByPower(true);
                } 
            }
        }    
    }

    /// <summary>
    /// Acts only on a cube reporting IsBowlingCubeAll and passes true to DestroyMeByPower, as the
    /// pan and bear methods do.
    /// </summary>
    public void GrowBowlingWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsBowlingCubeAll()) {
                    gameCube.DestroyMeByPower(true);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsBowlingCubeAll()) {
                    gc.DestroyMeByPower(true);
                } 
            }
        }    
    }
    /// <summary>
    /// Same pattern for a cube reporting IsBearCubeAll, also destroyed with true.
    /// </summary>
    public void GrowBearWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsBearCubeAll()) {
                    gameCube.DestroyMeByPower(true);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsBearCubeAll()) {
                    gc.DestroyMeByPower(true);
                } 
            }
        }    
    }

    /// <summary>
    /// Same lookup, acting only on a cube reporting IsFlowerCube, with DestroyMeByPower(false).
    /// </summary>
    private void GrowFlowerWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsFlowerCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
 
                if (gc.IsFlowerCube()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Always uses the allCubes scan and ignores _userCubesReflection, so the grids are never read
    /// and no bounds check is made. It acts only on a cube reporting IsUFOCube.
    /// </summary>
    private void GrowUFOWithTarget(int xCo, int yCo) {
        foreach (GameObject go in allCubes) {
            GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.GetPrevX() == xCo 
                && gameCube.GetPrevY() == yCo 
                && gameCube.IsUFOCube()) {
                gameCube.DestroyMeByPower(false);
                break;
            }
        }
    }
 
 
    /// <summary>
    /// Same lookup, acting only on a cube reporting IsBugCube, with DestroyMeByPower(false).
    /// </summary>
    private void DestroyBugWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsBugCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsBugCube()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Requires both IsDiamondCube and IsChained on the same cube. An unchained diamond at the cell
    /// is left untouched.
    /// </summary>
    private void DestroyCloudKeyWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsDiamondCube() && gameCube.IsChained()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsDiamondCube() && gc.IsChained()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Matches by comparing GetCubeType with the integer value of GameCubeType.CLOUD_CUBE_6, and
    /// also requires IsCloudChained. A CLOUD_CUBE_6 that is not cloud-chained is ignored.
    /// </summary>
    private void DestroyCloudCube6WithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.GetCubeType() == (int)GameCubeType.CLOUD_CUBE_6 
                    && gameCube.IsCloudChained()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.GetCubeType() == (int)GameCubeType.CLOUD_CUBE_6 && gc.IsCloudChained()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Acts on any cube at the cell that reports IsMusked, whatever its own kind, calling
    /// DestroyMeByPower(false).
    /// </summary>
    private void DestroyMuskWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                

                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo 
                    && gameCube.IsMusked()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];  
                if (gc.IsMusked()) {
                    gc.DestroyMeByPower(false);
                    // The return ends the method just as falling through would, since nothing
                    // follows in this branch.
                    return;
                } 
            }
        }    
    }

    /// <summary>
    /// Always uses the allCubes scan, ignoring _userCubesReflection, and acts only on a cube
    /// reporting IsMushroomCube.
    /// </summary>
    private void DestroyMushroomWithTarget(int xCo, int yCo) {
        foreach (GameObject go in allCubes) {
            GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.GetPrevX() == xCo 
                && gameCube.GetPrevY() == yCo 
                && gameCube.IsMushroomCube()) {
                gameCube.DestroyMeByPower(false);
                break;
            }
        }
    }

    /// <summary>
    /// Both IsCandyPotCube and IsCandyPotOfCubeType(cubeType) must hold, so a candy pot tied to a
    /// different cube type is left intact.
    /// </summary>
    private void DestroyCandyPotWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsCandyPotCube()
                    && gameCube.IsCandyPotOfCubeType(cubeType)) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsCandyPotCube() && gc.IsCandyPotOfCubeType(cubeType)) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Same two-part test for hats: IsHatCube and IsHatOfCubeType(cubeType) must both be true
    /// before DestroyMeByPower(false) is called.
    /// </summary>
    private void GrowHatWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsHatCube()
                    && gameCube.IsHatOfCubeType(cubeType)) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsHatCube() && gc.IsHatOfCubeType(cubeType)) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }
 
    /// <summary>
    /// Unlike the other methods, this passes cubeType on to DestroyMeWindmill rather than filtering
    /// by it here. Any cube reporting IsWindmillCube is handed the type, and the cube decides what
    /// to do with it.
    /// </summary>
    private void GrowWindmillWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsWindmillCube()) {
                    gameCube.DestroyMeWindmill(cubeType);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsWindmillCube()) {
                    gc.DestroyMeWindmill(cubeType);
                    return;
                }
            }
        }    
    }

    /// <summary>
    /// Acts on any cube reporting IsCandyBoxCube at the cell, calling DestroyMeByPower(false). Only
    /// the cell and the cube kind decide the match.
    /// </summary>
    private void DestroyCandyBoxWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsCandyBoxCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsCandyBoxCube()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Requires IsFoamCube and IsFoamOfCubeType(cubeType), so foam of another type at the cell is
    /// not touched.
    /// </summary>
    private void DestroyFoamWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsFoamCube()
                    && gameCube.IsFoamOfCubeType(cubeType)) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsFoamCube() && gc.IsFoamOfCubeType(cubeType)) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }

    /// <summary>
    /// Acts on a cube reporting IsFoamCubeFix. The match is decided by cell and kind alone.
    /// </summary>
    private void DestroyFoamFixWithTarget(int xCo, int yCo, int cubeType) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsFoamCubeFix()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsFoamCubeFix()) {
                    gc.DestroyMeByPower(false);
                } 
            }
        }    
    }
    /// <summary>
    /// Same lookup, acting only on a cube reporting IsSoapCube, with DestroyMeByPower(false).
    /// </summary>
    private void DestroySoapWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsSoapCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
                if (gc.IsSoapCube()) {
                    gc.DestroyMeByPower(false);
                }
            }
        }    
    }

    /// <summary>
    /// Same lookup, acting only on a cube reporting IsCloudWallCube. The early return in the
    /// reflection branch has the same effect as falling through.
    /// </summary>
    private void DestroyCloudWallWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            foreach (GameObject go in allCubes) {
                GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
                if (gameCube.GetPrevX() == xCo 
                    && gameCube.GetPrevY() == yCo
                    && gameCube.IsCloudWallCube()) {
                    gameCube.DestroyMeByPower(false);
                    break;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
 
            if (yCo < 0 || yCo >= colum) {
                return;
            }
 
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) { 
                GameCube gc = cubesScriptReflection[xCo, yCo];
 
                if (gc.IsCloudWallCube()) {
                    gc.DestroyMeByPower(false);
                    return;
                }
            }
        }    
    }

    /// <summary>
    /// Always uses the allCubes scan, ignoring _userCubesReflection, and matches by GetCubeType
    /// equal to the integer value of GameCubeType.COLORBALL.
    /// </summary>
    private void DestroyBallWithTarget(int xCo, int yCo) {
        foreach (GameObject go in allCubes) {
            GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            if (gameCube.GetPrevX() == xCo 
                && gameCube.GetPrevY() == yCo
                && gameCube.GetCubeType() == (int)GameCubeType.COLORBALL) {
                gameCube.DestroyMeByPower(false);
                break;
            }
        }
    }

    /// <summary>
    /// Always uses the allCubes scan and acts on the first cube at the cell reporting IsEnemyCube.
    /// </summary>
    private void DestroyEnemyWithTarget(int xCo, int yCo) {
        foreach (GameObject go in allCubes) {
            GameCube gameCube = go.GetComponent(typeof(GameCube)) as GameCube;
            // Objects without a GameCube component are skipped here, so this scan tolerates them
            // where the other scans do not.
            if (gameCube == null) {
                continue;
            }
            if (gameCube.GetPrevX() == xCo 
                && gameCube.GetPrevY() == yCo
                && gameCube.IsEnemyCube()) {
                gameCube.DestroyMeByPower(false);
                break;          
            }
        }    
    }

    /// <summary>
    /// Plain accessor over flyingGatherBulletNum with no clamping. HaveGatherBulletFlying treats
    /// zero or any negative value as none in flight.
    /// </summary>
    public int FlyingGatherBulletNum
    {
        get
        {
            return flyingGatherBulletNum;
        }
        set
        {
            flyingGatherBulletNum = value;
        }
    }

    /// <summary>
    /// True when either counter is above zero. For example, 0 bullets and 2 sprites gives true,
    /// while 0 and -1 gives false.
    /// </summary>
    public bool HaveGatherBulletFlying() {
        if (flyingGatherBulletNum > 0 || flyingGatherBulletSpriteNum > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Looks only at the sprite counter, so it can be false while HaveGatherBulletFlying is true.
    /// </summary>
    public bool HaveGatherBulletSpriteFlying() {
        if (flyingGatherBulletSpriteNum > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Plain accessor over flyingGatherBulletSpriteNum, read by both Have* checks above.
    /// </summary>
    public int FlyingGatherBulletSpriteNum
    {
        get
        {
            return flyingGatherBulletSpriteNum;
        }
        set
        {
            flyingGatherBulletSpriteNum = value;
        }
    }

 /// <summary>
 /// Spawns mudDowngradePrefab at the cell and plays a sound. The order matters: the effect is
 /// parented first, then its world position is set, and only then is localPosition read and
 /// shifted. That makes the half-tile offset apply in _gamePanel's local space. For example, a
 /// tileWidth of 80 adds 40 to the local x.
 /// </summary>
 private void PlayMudowngradeEffect(Vector3 worldPos) {
        GameObject goEffect = GameObject.Instantiate(mudDowngradePrefab) as GameObject;
        goEffect.transform.parent = _gamePanel.transform;
        goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Subtracting 0.1 from z places the effect slightly nearer the camera than the position
        // given, on the usual Unity axes.
        goEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
        goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x + tileWidth/2,
                        goEffect.transform.localPosition.y + tileHeight/2,
                        goEffect.transform.localPosition.z);

        // Uses the same pair of sound ids as PlayPaoDowngradeEffect, with 100 as the second
        // argument.
        MusicManager.GetInstance().PlaySE((int)GameSound.TREASURE_DOWNGRADE, 100, (int)GameSound.TREASURE_BUBBLE_DOWNGRADE);
    }

 /// <summary>
 /// Same placement steps as PlayMudowngradeEffect, using borderDowngradePrefab.
 /// </summary>
 private void PlayBorderDowngradeEffect(Vector3 worldPos) {
        GameObject goEffect = GameObject.Instantiate(borderDowngradePrefab) as GameObject;
        goEffect.transform.parent = _gamePanel.transform;
        goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        goEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
        goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x + tileWidth/2,
                        goEffect.transform.localPosition.y + tileHeight/2,
                        goEffect.transform.localPosition.z);

     
        // The third argument is the literal 4 here, where the mud, sand and pao variants pass a
        // GameSound value.
        MusicManager.GetInstance().PlaySE((int)GameSound.TREASURE_PAO_TO_SAND, 100, 4);
    }

 /// <summary>
 /// Same placement steps as PlayMudowngradeEffect, using DestroySandEffectPrefab and its own sound
 /// pair.
 /// </summary>
 private void PlaySandDowngradeEffect(Vector3 worldPos) {
        GameObject goEffect = GameObject.Instantiate(DestroySandEffectPrefab) as GameObject;
        goEffect.transform.parent = _gamePanel.transform;
        goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        goEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
        goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x + tileWidth/2,
                        goEffect.transform.localPosition.y + tileHeight/2,
                        goEffect.transform.localPosition.z);

       
        MusicManager.GetInstance().PlaySE((int)GameSound.TREASURE_SAND_DISAPPEAR, 100, (int)GameSound.TREASURE_DOWNGRADE_TO_SAND);
    }

 /// <summary>
 /// Same placement steps as PlayMudowngradeEffect, using DestroyPaoEffectPrefab.
 /// </summary>
 private void PlayPaoDowngradeEffect(Vector3 worldPos) {
        GameObject goEffect = GameObject.Instantiate(DestroyPaoEffectPrefab) as GameObject;
        goEffect.transform.parent = _gamePanel.transform;
        goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        goEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
        goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x + tileWidth/2,
                        goEffect.transform.localPosition.y + tileHeight/2,
                        goEffect.transform.localPosition.z);

       
        MusicManager.GetInstance().PlaySE((int)GameSound.TREASURE_DOWNGRADE, 100, (int)GameSound.TREASURE_BUBBLE_DOWNGRADE);
    }

    /// <summary>
    /// Takes its prefab from the GameTopBannerView instance's gatherStarPrefab. It skips the
    /// half-tile shift and plays no sound, so it sits exactly at worldPos, 0.1 nearer on z.
    /// </summary>
    public void PlayStarEffect(Vector3 worldPos) {
        GameObject goEffect = GameObject.Instantiate(GameTopBannerView.GetInstance().gatherStarPrefab) as GameObject;
        goEffect.transform.parent = _gamePanel.transform;
        goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        goEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
        
    }

    /// <summary>
    /// Always spawns candyPotBreakPrefab and then, for potType 1 to 6, adds the matching
    /// candyPotCoverBreakPrefab at the same position. Any other potType gets only the base effect,
    /// and the sound still plays in every case.
    /// </summary>
    public void PlayCandyPotBreakEffect(Vector3 worldPos, int potType) {
        GameObject goEffect = GameObject.Instantiate(candyPotBreakPrefab) as GameObject;
        goEffect.transform.parent = _gamePanel.transform;
        goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        goEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
        // Each case builds its cover the same way and differs only in which numbered prefab it
        // instantiates.
        switch(potType) {
            case 1: {
                GameObject goCover = GameObject.Instantiate(candyPotCoverBreakPrefab1) as GameObject;
                goCover.transform.parent = _gamePanel.transform;
                goCover.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                goCover.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
                break;
            }
            case 2: {
                GameObject goCover = GameObject.Instantiate(candyPotCoverBreakPrefab2) as GameObject;
                goCover.transform.parent = _gamePanel.transform;
                goCover.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                goCover.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
                break;
            }
            case 3: {
                GameObject goCover = GameObject.Instantiate(candyPotCoverBreakPrefab3) as GameObject;
                goCover.transform.parent = _gamePanel.transform;
                goCover.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                goCover.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
                break;
            }
            case 4: {
                GameObject goCover = GameObject.Instantiate(candyPotCoverBreakPrefab4) as GameObject;
                goCover.transform.parent = _gamePanel.transform;
                goCover.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                goCover.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
                break;
            }
            case 5: {
                GameObject goCover = GameObject.Instantiate(candyPotCoverBreakPrefab5) as GameObject;
                goCover.transform.parent = _gamePanel.transform;
                goCover.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                goCover.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
                break;
            }
            case 6: {
                GameObject goCover = GameObject.Instantiate(candyPotCoverBreakPrefab6) as GameObject;
                goCover.transform.parent = _gamePanel.transform;
                goCover.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                goCover.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
                break;
            }

        }
        // The sound id is passed as the raw number 52 rather than a GameSound member.
        MusicManager.GetInstance().PlaySE(52, 100, 4);
    }

    public void PlayFlowerDowngradeEffect(Vector3 worldPos) {
        
    }

    /// <summary>
    /// Spawns spreadIceBreakPrefab at worldPos, 0.1 nearer on z, with no tile offset and no sound.
    /// </summary>
    public void PlaySpreadIceBreakEffect(Vector3 worldPos) {
        GameObject go = GameObject.Instantiate(spreadIceBreakPrefab) as GameObject;
        go.transform.parent = _gamePanel.transform;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
    }

    /// <summary>
    /// Spawns downgradeFoamPrefab with the same placement as PlaySpreadIceBreakEffect.
    /// </summary>
    public void PlayFoamDowngradeEffect(Vector3 worldPos) {
        GameObject go = GameObject.Instantiate(downgradeFoamPrefab) as GameObject;
        go.transform.parent = _gamePanel.transform;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
    }
 
    /// <summary>
    /// Spawns destroyUFOPrefab at worldPos with no offset or sound.
    /// </summary>
    public void PlayUFODestroyEffect(Vector3 worldPos) {
        GameObject go = GameObject.Instantiate(destroyUFOPrefab) as GameObject;
        go.transform.parent = _gamePanel.transform;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
    }

    /// <summary>
    /// Uses the same downgradeFoamPrefab and placement as PlayFoamDowngradeEffect, so the two
    /// produce identical visuals.
    /// </summary>
    public void PlayFoamFixDowngradeEffect(Vector3 worldPos) {
        GameObject go = GameObject.Instantiate(downgradeFoamPrefab) as GameObject;
        go.transform.parent = _gamePanel.transform;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - 0.1f);
    }
}
