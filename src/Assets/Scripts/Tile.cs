/*
 * Each tile in a Unity hex grid checks at start whether it overlaps anything on unwalkableMask,
 * and turns red if it does. On request it also rebuilds its neighbor list from
 * GridManager.instance.map, using NeighBourX and NeighBourY, where odd and even X columns use
 * different Y offsets.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
using System;
using System.Security.Cryptography;


public class Tile : MonoBehaviour {
	public bool  impassible;
	public int  RowNumber;
	public int  ColumnNumber;
	public int  NeighBourX;
	public int  NeighBourY;
	public int  h_cost;
	public int  f_cost;
	public GameObject parent;
	public bool  Walkable;
	public LayerMask unwalkableMask;
	public Vector2 gridPosition = Vector2.zero;
	public int movementCost = 1;
	public List<GameObject> neighbors = new List<GameObject>();
	public int g_cost = 1;
	
	void  Start (){
		// The box runs 0.3 units in +x and +y from the tile's position, and any collider on
		// unwalkableMask inside it clears Walkable.
		Walkable = !Physics2D.OverlapArea (new Vector2 (transform.position.x, transform.position.y), new Vector2 (transform.position.x+.3f, transform.position.y+.3f), unwalkableMask);
		
		if(!Walkable){
			gameObject.GetComponent<Renderer>().material.color = Color.red;
		}
	}

	public void  generateNeighbors (){
		// A new list is made each time, so calling this again does not add duplicate neighbors.
		neighbors = new List<GameObject>();
		
		if(NeighBourX < 10) //Bottom Right
		{
			// For example, at Y=3 with X=2 the bottom-right neighbor is map[3][2], and with X=3 it
			// is map[4][3]. The NeighBourY checks keep Y-1 from going negative and Y+1 at 8 or
			// below.
			if(NeighBourX %2==0 && NeighBourY !=0)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX + 1][NeighBourY - 1]);
			}
			else if(NeighBourX %2 !=0)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX + 1][NeighBourY]);
			}
		}
		// The X>0 check keeps X-1 from going negative.
		if(NeighBourX >0) //Bottom Left	
		{
			if(NeighBourX %2==0)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX-1][NeighBourY ]);
			} 
			else if(NeighBourX %2 !=0 && NeighBourY < 8)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX - 1][NeighBourY + 1]);
			}
		}
		if(NeighBourX < 10) //Top Right
		{
			if (NeighBourX %2==0)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX+1][NeighBourY ]);
			} 
			else if(NeighBourX %2 !=0 && NeighBourY < 8)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX + 1][NeighBourY + 1]);
			}
			
		}
		if(NeighBourX >0) //Top left
		{
			if(NeighBourX %2==0 && NeighBourY >0)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX - 1][NeighBourY - 1]);
			} 
			else if(NeighBourX %2!=0)
			{
				neighbors.Add(GridManager.instance.map[NeighBourX - 1][NeighBourY ]);
			}
		}
	}

	void Update () {
	}

	void OnMouseEnter(){

	}

	void OnMouseExit(){

	}

	void OnMouseDown(){
	}


}
