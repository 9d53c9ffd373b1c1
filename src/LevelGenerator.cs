/*
 * Splits a height × width grid into connected regions numbered 1, 2, …, with 0 marking empty
 * cells. It first picks region sizes that sum to the cell count, then grows each region as a walk
 * of adjacent cells from the first empty cell in row order. If a region cannot finish, the grid is
 * cleared and all regions are grown again with the same sizes.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator {
	private int[,] field;
	private int height = 7;
	private int width = 3;
	private int maxFragmentSize = 7;
	private int minFragmentSize = 3;
		
	public LevelGenerator(){
	}
		
	public int[,] createField(int height,int width,int minFragmentSize,int maxFragmentSize){
		this.height = height;
		this.width = width;
		this.maxFragmentSize = maxFragmentSize;
		this.minFragmentSize = minFragmentSize;
		
		initField ();
		
		int spaceLeft = height * width;
		List<int> shapeSizes = createShapeSizes (spaceLeft);
		
		fillFieldWithShapes (shapeSizes);
		return field;
	}
		
	private void initField(){
		field = new int[height, width];
		for (int i = 0; i < height; i++) {
			for (int j = 0; j < width; j++) {
				field [i, j] = 0;
			}
		}
	}
		
	/// <summary>
	/// While more than maxFragmentSize cells remain, a size is accepted only if it leaves some
	/// space. After that it must use up the rest exactly. For example, with 15 cells and sizes 4 to
	/// 7: pick 6 leaves 9, pick 5 leaves 4, and then only 4 fits, giving [6,5,4]. After a pick with
	/// counter at 100 or more, the list and space start over.
	/// </summary>
	private List<int> createShapeSizes(int spaceLeft){
		int newSize = 0;
		int potenciallyInfinteMemoryCounter = 1000;
		int counter = 0;
		bool canBeAdded = false;
		List<int> shapeSizes = new List<int> ();
		while(spaceLeft > 0){
			do{
				newSize = randomNumber(minFragmentSize,maxFragmentSize);
				if(spaceLeft <= maxFragmentSize){
					canBeAdded = (spaceLeft - newSize == 0);
					counter++;
				}else{
					canBeAdded = (spaceLeft - newSize > 0);
					counter++;
				}
			}while(!canBeAdded && counter < potenciallyInfinteMemoryCounter);
			shapeSizes.Add(newSize);
			canBeAdded = false;
			spaceLeft -= newSize;
			if(counter >= 100){
				shapeSizes = new List<int> ();
				spaceLeft = height*width;
				counter = 0;
			}
		}
		return shapeSizes;
	}
		
	private void fillFieldWithShapes(List<int> shapeSizes){
		for(int i = 0; i < shapeSizes.Count; i++){
			bool alreadyAdded = tryToAddShape(shapeSizes[i],i+1);
			if(!alreadyAdded){
				// Setting i to -1 makes the loop restart at the first size on a cleared field.
				i = -1;
				initField();
			}
		}
	}
		
	/// <summary>
	/// Takes the first empty cell, then repeatedly steps in a random direction from the newest cell
	/// into an empty neighbor until size cells are used. It returns false after more than 1000
	/// rounds.
	/// </summary>
	private bool tryToAddShape(int size,int id){
		int[] newPos = findNextEmptyPosition ();
		int posX = newPos [1];
		int posY = newPos [0];
		bool posFound = false;
		int direction = 0;
		int changeX = 0;
		int changeY = 0;
		int fullDirectionCounter;
		int itterations = 0;
		field[posY,posX] = id;
		size--;
		
		//Versuche weiterzuwachsen
		do{
			itterations++;
			fullDirectionCounter = 0;
			do{
				direction = randomNumber(1,4);
				switch(direction){
				case 1:	changeX = -1; changeY = 0; break;
				case 2:	changeX = 1; changeY = 0; break;
				case 3:	changeX = 0; changeY = -1; break;
				case 4:	changeX = 0; changeY = 1; break;
				}
				fullDirectionCounter++;
				if(isFieldEmpty(changeX+posX,changeY+posY)){
					field[posY+changeY,posX+changeX] = id;
					posFound = true;
					posX += changeX;
					posY += changeY;
					size--;
				}
			}while(!posFound && fullDirectionCounter < 100);
			if(itterations > 1000){
				return false;
			}
		}while(size >0);
		
		return true;
	}
		
	private bool isFieldEmpty(int x, int y){
		// Cells outside the grid count as occupied, so the walk never leaves it.
		if (x >= width || x < 0 || y >= height || y < 0) {
			return false;
		}
		return field [y, x] == 0;
	}
		
	private int[] findNextEmptyPosition(){
		for (int i = 0; i < height; i++){
			for (int j = 0; j < width; j++){
				if (field [i, j] == 0) {
					return new int[]{i,j};
				}
			}
		}
		return new int[]{-1,-1};
	}
		
	private int randomNumber(int min, int max){
		// Unity's int Range excludes its upper bound, so max + 1 makes max reachable:
		// randomNumber(1,4) yields 1 to 4.
		return Random.Range (min, max+1);
	}
		
}
