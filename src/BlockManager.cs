/*
 * Divides the XZ plane into a square grid of equal cells centred on the origin and maps a world
 * position to the cell that holds it. Each cell keeps a duplicate-free list of characters. OnInit
 * must run before FindBlock, since it fills the dictionary and sets minX and minY.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;

public class BlockManager
{
	public class Block
	{
		public int id;
		public Rect rect;

		public List<CharacterEntity> characterList = new List<CharacterEntity> ();

		public Block ()
		{
		}

		public void AddCharacter(CharacterEntity character)
		{
            if (!characterList.Contains(character))
            {
                characterList.Add(character);
            }
        }

        public void RemoveCharacter(CharacterEntity character)
        {
            if (characterList.Contains(character))
            {
                characterList.Remove(character);
            }
        }

        /// <summary>
        /// Draws the cell outline on the ground plane, using rect.y as the z coordinate.
        /// </summary>
        public void OnDrawGizmos ()
		{
			Gizmos.color = Color.red;
			Vector3 v0 = new Vector3 (rect.x, 0, rect.y);
			Vector3 v1 = new Vector3 (rect.x + blockWidth, 0, rect.y);
			Vector3 v2 = new Vector3 (rect.x + blockWidth, 0, rect.y + blockWidth);
			Vector3 v3 = new Vector3 (rect.x, 0, rect.y + blockWidth);
			Gizmos.DrawLine (v0, v1);
			Gizmos.DrawLine (v1, v2);
			Gizmos.DrawLine (v2, v3);
			Gizmos.DrawLine (v3, v0);
		}
	}

	public static float blockWidth = 10;

	public float minX;
	public float minY;

	public Dictionary<int, Block> blockDic = new Dictionary<int,Block> ();

	public int blockCount = 20;

	public BlockManager ()
	{
	}

	/// <summary>
	/// Cells are numbered row by row along z, so id = row × blockCount + column. With 20 cells per
	/// side and a width of 10, the grid spans -100 to 100 on both axes.
	/// </summary>
	public void OnInit ()
	{
		int index = 0;

		int half = blockCount / 2;

		int i = - half;
		minX = i * blockWidth;
		minY = i * blockWidth;

		for (; i < half; i++) 
		{
			for (int j = - half; j < half; j++) 
			{
				Block block = new Block ();
				block.rect = new Rect (j * blockWidth, i * blockWidth, blockWidth, blockWidth);
				block.id = index;
				blockDic.Add (index, block);
				index++;
			}
		}
	}

	public Block FindBlock(Vector3 position)
	{
		// Example: position (5, 0, -15) gives column 105 / 10 = 10 and row 85 / 10 = 8, so the
		// index is 10 + 20 × 8 = 170. An index with no cell returns null.
		float offX = position.x - minX;
		//换算到方格数组中的位置
		int lenX = (int)(offX / blockWidth);
		
		float offY = position.z - minY;
		int lenY = (int)(offY / blockWidth);
		
		int index = lenX + blockCount * lenY;
		if (blockDic.ContainsKey (index)) {
			return blockDic [index];
		}
		return null;
	}
}
