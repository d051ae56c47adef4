/*
 * Keeps one sprite per small water cell, a sixth of a big cell per side, and swaps sprites as the
 * base WaterFlow reports fills: a partial fill fades in a wave, a full fill puts in water, and a
 * filled big cell fades out its 36 small sprites for one large sprite.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class WaterFlowSprites : WaterFlow
{
	SpriteRenderer[,]	sprites;

    public override void ManualStart(int width1, int height1, Func<int, int,  bool> isAvailableCallback)
	{
        base.ManualStart(width1, height1, isAvailableCallback);
		// Indexed [y, x] in small-cell units.
		this.sprites	=   new SpriteRenderer[heightScaled, widthScaled];		
	}

	override protected void FillCellFull(int x, int y)
	{
        SpriteRenderer spriteRenderer = sprites[y, x];
        if (spriteRenderer != null) {
            Destroy(spriteRenderer.gameObject);
        }
        // Dividing by 6 gives big-cell units, and +1/12 centres the sprite in its sixth, so x=0
        // gives -1.4167.
        var mow = The.gameLogic.AddChild(GamePrefabs.instance.water.GetRandomArrayElement(), Cell.GetTargetPosition(x / 6f - 1f - 0.5f + 1f / 12, y / 6f - 1f - 0.5f + 1f / 12));
		spriteRenderer = mow.GetComponentInChildren<SpriteRenderer>();
		sprites[y, x]	=	spriteRenderer;		
	}

	override protected void	FillCellPartially(int x, int y, float t)
	{
		SpriteRenderer spriteRenderer = sprites [y, x];
		// An existing sprite is kept, so only the first partial fill of a cell spawns a wave.
		if ( spriteRenderer == null )
		{
            var mow = The.gameLogic.AddChild(GamePrefabs.instance.waterWave.GetRandomArrayElement(), Cell.GetTargetPosition(x / 6f - 1f - 0.5f + 1f / 12, y / 6f - 1f - 0.5f + 1f / 12));
			spriteRenderer = mow.GetComponentInChildren<SpriteRenderer>();
			var fa = TweenAlpha.Begin(spriteRenderer.gameObject, 0.2f, 1f);
			fa.from = 0.0f;
            sprites[y, x] = spriteRenderer;		
		}
	}

	override protected void OnFilledBigCell(int i, int j)
	{
	    int x = i * 6;
        int y = j * 6;
		for (int dx = 0; dx < 6; dx++)
		{
	        for (int dy = 0; dy < 6; dy++)
	        {
	            x = i * 6 + dx;
	            y = j * 6 + dy;
	
		        SpriteRenderer renderer0= sprites[y,x];
				var anim0 = TweenAlpha.Begin(renderer0.gameObject, 0.2f, 0);
				EventDelegate.Set(anim0.onFinished, delegate{
					Destroy(UITweener.current.gameObject);
				});
			}
		}
		GameObject mow = The.gameLogic.AddChild(GamePrefabs.instance.waterBig.GetRandomArrayElement(), Cell.GetTargetPosition(i - 1f, j - 1f));
		SpriteRenderer spriteRenderer = mow.GetComponentInChildren<SpriteRenderer>();
        // After the loops x and y are i*6+5 and j*6+5, so the big sprite takes that slot.
        sprites[y, x] = spriteRenderer;		
	}
}
