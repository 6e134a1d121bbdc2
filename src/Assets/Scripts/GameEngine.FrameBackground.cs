/*
 * Builds the static decoration layer of the board. For every grid cell it asks the StageManager
 * singleton which background features the stage defines there. For each feature it clones a
 * prefab, parents it under _backgroundPanel and places it from the cell's row and column. Border,
 * arrow, colour-mask, volution and sand pieces are recorded in per-kind two-dimensional arrays
 * indexed [row, column], which must already exist with at least row by colum slots. Start and end
 * arrow markers are created but kept in no array. Every piece sits at local z of 1, so stacking
 * among sprites comes from their NGUI depth values.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Walks the whole grid once and instantiates every background piece the stage marks for each
	/// cell, so calling it twice would create a second full set of objects. It needs
	/// cubeBackgroundPrefab, cubeFramePrefab, volutionInPrefab, volutionOutPrefab, _backgroundPanel
	/// and the tracking arrays to be set before it runs.
	/// </summary>
	private void GenerateGameFrameBackground()
	{
		// The row index i drives the local y position and the column index j drives x, so row 0,
		// column 0 sits at the panel's local origin.
		for(int i = 0; i < row; i++)
		{
			for(int j = 0 ; j < colum ; j++)
			{
				// Bottom border pieces are shifted down by half a tile, so they sit on the lower
				// edge of cell (i, j) rather than its centre.
				if ( StageManager.GetInstance().BackgroundFrameBorderBottom1(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
                    // All five bottom-border checks write this same slot, so if several hold for
                    // one cell the array keeps the last object created here.
                    _backgroundFrameBorderBottom[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					// Sprite pieces take the tile size as their scale, so one prefab fits any tile
					// dimensions.
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    // Example with tileWidth 80 and tileHeight 60 at i = 3, j = 2: x = 2 * 80 =
                    // 160 and y = 3 * 60 - 30 = 150.
                    frameObj.transform.localPosition = new Vector3(j * tileWidth , i * tileHeight - tileHeight / 2f, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder1-A";
					// Depth 82 is the highest depth this method assigns, so borders draw above the
					// colour mask (80), arrows (11) and sand (8).
					frameBorder.depth = 82;
				}
				
				// Same placement as the first bottom border. Only the sprite name differs between
				// the numbered border variants.
				if ( StageManager.GetInstance().BackgroundFrameBorderBottom2(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderBottom[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth , i * tileHeight - tileHeight / 2f, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder2-A";
					frameBorder.depth = 82;
				}
            
				if ( StageManager.GetInstance().BackgroundFrameBorderBottom3(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
                    _backgroundFrameBorderBottom[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3(j * tileWidth , i * tileHeight -tileHeight / 2f, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder3-A";
					frameBorder.depth = 82;
				}
            
				if ( StageManager.GetInstance().BackgroundFrameBorderBottom4(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
                    _backgroundFrameBorderBottom[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth , i * tileHeight - tileHeight / 2f, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder4-A";
					frameBorder.depth = 82;
				}
            
				// The Fix variant of the bottom border uses the same half-tile-down offset and
				// depth as the numbered ones.
				if ( StageManager.GetInstance().BackgroundFrameBorderBottomFix(i ,j ) )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
                    _backgroundFrameBorderBottom[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3(j *tileWidth, i * tileHeight -tileHeight / 2f, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorderFix-A";
					frameBorder.depth = 82;
				}
            
				// Right border pieces are shifted right by half a tile onto the cell's right edge.
				// With tileWidth 80 and tileHeight 60 at i = 3, j = 2 they land at (200, 180).
				if ( StageManager.GetInstance().BackgroundFrameBorderRight1(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					// Right borders have their own array, so one cell can track a bottom and a
					// right border at once. As with the bottom borders, later checks overwrite
					// this slot.
					_backgroundFrameBorderRight[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder1";
					frameBorder.depth = 82;
				}
            
				if ( StageManager.GetInstance().BackgroundFrameBorderRight2(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder2";
					frameBorder.depth = 82;
				}
            
				if ( StageManager.GetInstance().BackgroundFrameBorderRight3(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder3";
					frameBorder.depth = 82;
				}
            
				if ( StageManager.GetInstance().BackgroundFrameBorderRight4(i,j)  )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeBlockBorder4";
					frameBorder.depth = 82;
				}
            
				if ( StageManager.GetInstance().BackgroundFrameBorderRightFix(i ,j ) )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameBorderRight[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3((j * tileWidth + tileWidth / 2f), i * tileHeight, 1f);
					frameObj.name = "Frame_Border_" + i + "_" + j;
						
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					// Unlettered sprite names are used for right borders, and the "-A" names for
					// bottom borders.
					frameBorder.spriteName = "CubeBlockBorderFix";
					frameBorder.depth = 82;
				}
            
                // start and end exist only to satisfy the out parameters of the arrow and volution
                // queries. This method reads only the boolean results.
                int start, end;

                // A cell gets the centred arrow if it is a plain down-arrow cell or the start or
                // end of a down run. Because of short-circuit evaluation, the Start and End
                // queries here are only reached when the earlier ones return false.
                if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j)
                    || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out start, out end)
                    || StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out start, out end))
				{
					GameObject frameObj = Instantiate(cubeBackgroundPrefab) as GameObject;
					// The four arrow directions share _backgroundFrameArrow, so a later direction
					// in the same cell replaces this reference.
					_backgroundFrameArrow[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					// Arrows are centred on the cell with no offset, unlike borders and start/end
					// markers.
					frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
					frameObj.name = "Frame_Arrow_" + i + "_" + j;
					
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeArrowDown";
					frameBorder.alpha = 0.8f;
					// Depth 11 keeps arrows above sand (8) and below the colour mask and borders.
					frameBorder.depth = 11;

                    // The pulsing component is configured with the range FRAME_ARROW_ALPHA_MIN to
                    // 0.8, whose top matches the starting alpha set just above. Only the centred
                    // arrow gets this component; start and end markers keep the fixed alpha they
                    // are given.
                    AlphaSplashScript alphaSplash = frameObj.AddComponent<AlphaSplashScript>();
				    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN;
				    alphaSplash.maxAlpha = 0.8f;
				    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP;
					
					// Queried again because the combined condition above may have stopped before
					// reaching it. For a down run the start marker goes half a tile up: with
					// tileHeight 60 at i = 3 it sits at y = 210.
					if (StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out start, out end))
					{
						// Start and end markers reuse the frameObj variable but are stored in no
						// array, so nothing in this method keeps a handle to them.
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight + tileHeight / 2f, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowStart1";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
					// The down-run end marker sits half a tile below the cell, on the opposite
					// edge from the start marker.
					if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight / 2f, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						// Vertical runs use the "1" start and end sprites, while horizontal runs
						// use the unnumbered ones.
						frameBorder.spriteName = "CubeArrowEnd1";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
				}

                // Up arrows mirror the down case: the start marker goes on the lower edge and the
                // end marker on the upper edge.
                if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j)
                    || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out start, out end)
                    || StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out start, out end))
				{
					GameObject frameObj = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameArrow[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
					frameObj.name = "Frame_Arrow_" + i + "_" + j;
					
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeArrowUp";
					frameBorder.alpha = 0.8f;
					frameBorder.depth = 11;

                    AlphaSplashScript alphaSplash = frameObj.AddComponent<AlphaSplashScript>();
				    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN;
				    alphaSplash.maxAlpha = 0.8f;
				    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP;
					
					if (StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						// Up-run start is half a tile below the cell centre, the reverse of the
						// down-run start.
						frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight - tileHeight / 2f, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowStart1";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
					if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						// Up-run end is half a tile above the cell centre.
						frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight + tileHeight / 2f, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowEnd1";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
				}

                // Left arrows put the start marker on the cell's right edge and the end marker on
                // its left edge.
                if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j)
                    || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out start, out end)
                    || StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out start, out end))
				{
					GameObject frameObj = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameArrow[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
					frameObj.name = "Frame_Arrow_" + i + "_" + j;
					
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeArrowLeft";
					frameBorder.alpha = 0.8f;
					frameBorder.depth = 11;

                    AlphaSplashScript alphaSplash = frameObj.AddComponent<AlphaSplashScript>();
				    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN;
				    alphaSplash.maxAlpha = 0.8f;
				    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP;
					
					if (StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						// Left-run start example with tileWidth 80 at j = 2: x = 160 + 40 = 200,
						// the right edge of the cell.
						frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowStart";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
					if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						// Left-run end example with tileWidth 80 at j = 2: x = 160 - 40 = 120, the
						// left edge.
						frameObj.transform.localPosition = new Vector3(j * tileWidth - tileWidth / 2f, i * tileHeight, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowEnd";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
				}

                // Right arrows mirror the left case: start on the left edge, end on the right
                // edge.
                if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j)
                    || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out start, out end)
                    || StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out start, out end))
				{
					GameObject frameObj = Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameArrow[i, j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
					frameObj.name = "Frame_Arrow_" + i + "_" + j;
					
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeArrowRight";
					frameBorder.alpha = 0.8f;
					frameBorder.depth = 11;

                    AlphaSplashScript alphaSplash = frameObj.AddComponent<AlphaSplashScript>();
				    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN;
				    alphaSplash.maxAlpha = 0.8f;
				    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP;
					
					if (StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						// Right-run start is half a tile to the left of the cell centre.
						frameObj.transform.localPosition = new Vector3(j * tileWidth - tileWidth / 2f, i * tileHeight, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowStart";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
					if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out start, out end))
					{
						frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
						frameObj.transform.parent = _backgroundPanel.transform;
						frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
						// Right-run end is half a tile to the right of the cell centre.
						frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight, 1f);
						frameObj.name = "Frame_ArrowStart_" + i + "_" + j;
						
						frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
						frameBorder.spriteName = "CubeArrowEnd";
						frameBorder.alpha = 0.8f;
						frameBorder.depth = 11;
					}
				}
				
				// Colour-mask cells get a full-opacity sprite centred on the tile at depth 80,
				// just below the borders.
				if ( StageManager.GetInstance().BackgroundFrameColor( i ,j) )
				{
					GameObject frameObj = GameObject.Instantiate(cubeBackgroundPrefab) as GameObject;
					_backgroundFrameColor[i,j] = frameObj;
					frameObj.transform.parent = _backgroundPanel.transform;
					frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
					frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
					// Every mask object gets this same name regardless of cell, so it cannot be
					// found by name per cell. The _backgroundFrameColor array is the per-cell
					// handle.
					frameObj.name = "CubeColorMusk1";
					
					UISprite frameBorder = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					frameBorder.spriteName = "CubeColorMusk";
					frameBorder.alpha = 1f;
					frameBorder.depth = 80;

					// The mask component is told its own cell as row then column, matching the [i,
					// j] order of the arrays.
					CubeColorMuskScript cubeMusk = frameObj.AddComponent<CubeColorMuskScript>();
					cubeMusk.SetXY(i, j);
				}   	
                
                // index is filled by the volution queries but not read here.
                int index;
                // Volution pieces come from their own prefabs instead of cubeBackgroundPrefab, and
                // an In and an Out piece may both be created in one cell.
                if ( StageManager.GetInstance().BackgroundFrameVolumIn(i, j, out index, out end))
	            {
		            GameObject frameObj = GameObject.Instantiate(volutionInPrefab) as GameObject;
					_backgroundFrameVolutionIn[i,j] = frameObj;
		            frameObj.transform.parent = _backgroundPanel.transform;
		            // Volution prefabs keep unit scale, so their size comes from the prefab itself
		            // and not from tileWidth and tileHeight.
		            frameObj.transform.localScale = new Vector3(1f, 1f, 1);
		            // Placed half a tile right of the cell centre and raised by tileHeight *
		            // FRAME_VOLUTION_ALPHA, so the vertical offset scales with the tile height.
		            frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight + tileHeight * FRAME_VOLUTION_ALPHA, 1f);
		            frameObj.name = "Frame_Volution_" + i + "_" + j;
	            }
	            // The Out piece uses the same position formula as the In piece, so both land on
	            // the same spot when a cell has both.
	            if ( StageManager.GetInstance().BackgroundFrameVolumOut(i, j, out index, out end))
	            {
		            GameObject frameObj = GameObject.Instantiate(volutionOutPrefab) as GameObject;
					_backgroundFrameVolutionOut[i,j] = frameObj;
		            frameObj.transform.parent = _backgroundPanel.transform;
		            frameObj.transform.localScale = new Vector3(1f, 1f, 1);
                    frameObj.transform.localPosition = new Vector3(j * tileWidth + tileWidth / 2f, i * tileHeight + tileHeight * FRAME_VOLUTION_ALPHA, 1f);
		            frameObj.name = "Frame_Volution_" + i + "_" + j;
	            }
				
				// Sand cells use cubeFramePrefab, whose GameCubeBackgroundFrame component is given
				// the cell coordinates and a type value before the sprite is set.
				if ( StageManager.GetInstance().BackgroundFrameSand2(i, j ) )
				{
					GameObject frameObj = GameObject.Instantiate(cubeFramePrefab) as GameObject;			
					GameCubeBackgroundFrame cubeFrame = frameObj.GetComponent(typeof(GameCubeBackgroundFrame) ) as GameCubeBackgroundFrame;
					_backgroundFrameSand[i,j] = frameObj;
		            frameObj.transform.parent = _backgroundPanel.transform;
		            frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
		            frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
		            frameObj.name = "Frame_Sand_" + i + "_" + j;
					cubeFrame.SetCordinate(i,j);
					// Sand2 pieces are tagged with type 665 through SetType. The Sand1 branch
					// below uses 664.
					cubeFrame.SetType( 665 );
					
					UISprite cubeFrameSprite = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					cubeFrameSprite.spriteName = "CubeSand2";
					// Depth 8 is the lowest depth set in this method, so sand draws beneath
					// arrows, masks and borders.
					cubeFrameSprite.depth = 8;
				}
				
				// Checked after Sand2 and written to the same slot, so if both hold for a cell the
				// array keeps the Sand1 object.
				if ( StageManager.GetInstance().BackgroundFrameSand1(i, j ) )
				{
					GameObject frameObj = GameObject.Instantiate(cubeFramePrefab) as GameObject;			
					GameCubeBackgroundFrame cubeFrame = frameObj.GetComponent(typeof(GameCubeBackgroundFrame) ) as GameCubeBackgroundFrame;
					_backgroundFrameSand[i,j] = frameObj;
		            frameObj.transform.parent = _backgroundPanel.transform;
		            frameObj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
		            frameObj.transform.localPosition = new Vector3(j * tileWidth, i * tileHeight, 1f);
		            frameObj.name = "Frame_Sand_" + i + "_" + j;
					cubeFrame.SetCordinate(i,j);
					cubeFrame.SetType( 664 );
					
					UISprite cubeFrameSprite = frameObj.GetComponent(typeof(UISprite)) as UISprite;
					cubeFrameSprite.spriteName = "CubeSand1";
					cubeFrameSprite.depth = 8;
				}
			}
		}
	}
}
