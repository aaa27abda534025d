using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the dug layer "XZ" and carries out the tools. A cell (x, z) has Designer.GridDepth[x, z]
/// layers dug; a collectable at (x, y, z) lies in layer y and is exposed once its cell reaches depth
/// y + 1. An exposed rock blocks its cell until it is broken.
/// </summary>
public class DiggingGrid : MonoBehaviour {
	
	public Designer designer;
	
	/// <summary>
	/// The active rock at that grid position, else null. A rock switched off by a direct pickaxe tap no
	/// longer blocks.
	/// </summary>
	public static Designer.CollectableData checkGridForHurdle(float x, float y, float z){
		foreach(Designer.CollectableData cd in Designer.collectableList){
			if(cd.type == Designer.CollectableData.Type.HURDLE && cd.obj.activeSelf && cd.position == new Vector3(x, y, z)){
				return cd;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Shovel: the cell goes down one layer, unless it is at the bottom or blocked, and what that
	/// exposes is collected.
	/// </summary>
	public void DigGrid(int x, int z){
		GameStateManager gsm = MonoSingleton<GameStateManager>.Instance;
		if(!Dig(x, z)){
			gsm.soundManager.PlaySingleShot(gsm.soundManager.negativeGameplay);
			return;
		}
		gsm.soundManager.PlaySingleShot(gsm.soundManager.shovel);
		showDustParticles(CellSurface(x, z), gsm.levelSpecific.diggingParticles, gsm.levelSpecific.poolDustParticles);
		CollectExposed(x, z);
	}
	
	/// <summary>
	/// Pickaxe: breaks the rock at that grid position; false when there is none.
	/// </summary>
	public bool blowHurdle(float x, float y, float z){
		Designer.CollectableData rock = checkGridForHurdle(x, y, z);
		if(rock == null){
			return false;
		}
		showStoneParticles(rock.obj.transform.position);
		Take(rock);
		return true;
	}
	
	/// <summary>
	/// Dynamite: every cell within dynamiteSpan goes down one layer. The caller takes the stick and
	/// plays the sound.
	/// </summary>
	public void BlowGrid(int x, int z){
		LevelSpecific level = MonoSingleton<GameStateManager>.Instance.levelSpecific;
		showDustParticles(CellSurface(x, z), level.dynamiteParticles, level.poolDynamiteParticles);
		Blow(x, z, designer.dynamiteSpan);
	}
	
	/// <summary>
	/// Collects an exposed collectable; index is its place in Designer.collectableList. Rocks and trees
	/// are not collected.
	/// </summary>
	public void ProcessCollectables(int index){
		GameStateManager gsm = MonoSingleton<GameStateManager>.Instance;
		LevelSpecific level = gsm.levelSpecific;
		Designer.CollectableData cd = Designer.collectableList[index];
		Vector3 pos = cd.obj.transform.position;
		switch(cd.type){
		case Designer.CollectableData.Type.GOLD:
			Take(cd);
			level.userGoldCount++;
			gsm.soundManager.PlaySingleShot(gsm.soundManager.gold);
			Instantiate(level.goldDustParticles, pos, Quaternion.identity);
			// Progress is a percentage, as for the mole.
			gsm.updateExProgress(level.userGoldCount / gsm.levelObjective * 100);
			level.CheckWinner();
			break;
		case Designer.CollectableData.Type.DIAMOND:
			Take(cd);
			gsm.soundManager.PlaySingleShot(gsm.soundManager.diamond);
			gsm.DiamondPopup();
			gsm.AddGoldScore(gsm.diamondRate);
			break;
		case Designer.CollectableData.Type.CHEST:
			Take(cd);
			gsm.soundManager.PlaySingleShot(gsm.soundManager.chest);
			gsm.FoundChest();
			break;
		case Designer.CollectableData.Type.MINE:
			Take(cd);
			gsm.soundManager.PlaySingleShot(gsm.soundManager.mine);
			Instantiate(level.smokeParticles, pos, Quaternion.identity);
			StartCoroutine(MineFlash());
			Blow((int)cd.position.x, (int)cd.position.z, designer.mineSpan);
			break;
		}
	}
	
	/// <summary>
	/// Puts the marker on the surface of the cell the ray crosses, tinted where the selected tool can
	/// do nothing there.
	/// </summary>
	public void ToolHighlighter(Ray r){
		for(int q = 0; q < designer.diggingGrid.quads.Length; q++){
			if(designer.diggingGrid.quads[q].RayCast(r)){
				int z = q / designer.dimX;
				int x = q - designer.dimX * z;
				designer.highlighter.transform.position = CellSurface(x, z);
				designer.highlighter.renderer.material.color = CanUseTool(x, z) ? designer.highlighterMaterial.color : MonoSingleton<GameStateManager>.Instance.levelSpecific.disabledIndicator;
				return;
			}
		}
	}
	
	public void showStoneParticles(Vector3 pos){
		Instantiate(MonoSingleton<GameStateManager>.Instance.levelSpecific.stoneParticles, pos, Quaternion.identity);
	}
	
	/// <summary>
	/// Reuses an inactive child of pool, else adds a new instance of particles to it.
	/// </summary>
	public void showDustParticles(Vector3 pos, GameObject particles, Transform pool){
		GameObject dust = null;
		foreach(Transform t in pool){
			if(!t.gameObject.activeSelf){
				dust = t.gameObject;
				break;
			}
		}
		if(dust == null){
			dust = Instantiate(particles) as GameObject;
			dust.transform.parent = pool;
		}
		dust.transform.position = pos;
		dust.SetActive(true);
	}
	
	bool CanDig(int x, int z){
		return Designer.GridDepth[x, z] < designer.dimY && checkGridForHurdle(x, Designer.GridDepth[x, z] - 1, z) == null;
	}
	
	bool CanUseTool(int x, int z){
		switch(MonoSingleton<GameStateManager>.Instance.selectedTool){
		case GameStateManager.tools.shovel:
			return CanDig(x, z);
		case GameStateManager.tools.pickaxe:
			return checkGridForHurdle(x, Designer.GridDepth[x, z] - 1, z) != null;
		case GameStateManager.tools.dynamite:
			return MonoSingleton<GameStateManager>.Instance.dynamites > 0;
		}
		return false;
	}
	
	/// <summary>
	/// Lowers the cell one layer; the "XZ" object and its collider then show the new surface.
	/// </summary>
	bool Dig(int x, int z){
		if(!CanDig(x, z)){
			return false;
		}
		// RemovePosition takes row then column.
		designer.diggableGrid.RemovePosition(z, x);
		designer.diggableGrid.unOptimizeMesh(DiggableGrid.masterMesh);
		return true;
	}
	
	/// <summary>
	/// Every cell within span of (x, z) on the board loses its exposed rock, goes down one layer and
	/// gives up what that exposes.
	/// </summary>
	void Blow(int x, int z, int span){
		for(int i = Mathf.Max(0, x - span); i <= Mathf.Min(designer.dimX - 1, x + span); i++){
			for(int j = Mathf.Max(0, z - span); j <= Mathf.Min(designer.dimZ - 1, z + span); j++){
				blowHurdle(i, Designer.GridDepth[i, j] - 1, j);
				if(Dig(i, j)){
					CollectExposed(i, j);
				}
			}
		}
	}
	
	/// <summary>
	/// Collects the active collectable in the layer the cell has just reached, if any.
	/// </summary>
	void CollectExposed(int x, int z){
		Vector3 exposed = new Vector3(x, Designer.GridDepth[x, z] - 1, z);
		for(int i = 0; i < Designer.collectableList.Count; i++){
			if(Designer.collectableList[i].position == exposed && Designer.collectableList[i].obj.activeSelf){
				ProcessCollectables(i);
				return;
			}
		}
	}
	
	/// <summary>
	/// Takes the collectable out of play, so neither the player nor the mole takes it again.
	/// </summary>
	void Take(Designer.CollectableData cd){
		cd.obj.SetActive(false);
		Designer.collectableList.Remove(cd);
		designer.goldData.Remove(cd);
	}
	
	Vector3 CellSurface(int x, int z){
		return new Vector3(designer.wallBoundPos.x - designer.sizeScale * 0.5f - x * designer.sizeScale, designer.wallBoundPos.y - Designer.GridDepth[x, z] * designer.sizeScale, designer.wallBoundPos.z - designer.sizeScale * 0.5f - z * designer.sizeScale);
	}
	
	/// <summary>
	/// A mine blocks input while the border flashes to flashColor and back, about a second.
	/// </summary>
	IEnumerator MineFlash(){
		LevelSpecific level = MonoSingleton<GameStateManager>.Instance.levelSpecific;
		level.smoke = true;
		for(float t = 0; t < 1; t += Time.deltaTime){
			level.borderMat.color = new Color(level.flashColor.r, level.flashColor.g, level.flashColor.b, level.flashColor.a * Mathf.Sin(t * Mathf.PI));
			yield return null;
		}
		level.borderMat.color = new Color(level.flashColor.r, level.flashColor.g, level.flashColor.b, 0);
		level.smoke = false;
	}
}
