using System;
using UnityEngine;

/// <summary>
/// Flood simulation on a grid that has a one-cell border on each side, with each cell split into
/// scale x scale subcells.
/// </summary>
public abstract class WaterFlow : MonoBehaviour
{
    protected const int scale = 6;

    /// <summary>
    /// Neighbours with less water than this do not pass any on.
    /// </summary>
    const float sourceLimit = 0.01f;
    const float floodScale = 10.5f;

    protected int width;
    protected int height;
    protected int widthScaled;
    protected int heightScaled;

    /// <summary>
    /// flow holds last frame's values and flow2 holds the values being built; reads come from flow
    /// only, so the update order within a frame does not matter.
    /// </summary>
    float[,] flow; //static water
    float[,] flow2; //flowing water
    bool[,] fullFilled; //#false but some water is there, #true full
    bool[,] front; //only cells in front water flow can actually flood
    Func<int, int, bool> isAvailable;
    bool isReadyPrev;

    internal bool isReady = true;

    /// <summary>
    /// Adds 2 to each size for the border, so a 7x9 board becomes 9x11 cells and 54x66 subcells.
    /// </summary>
    public virtual void ManualStart(int width1, int height1, Func<int, int, bool> isAvailableCallback)
    {
        this.width = width1 + 2;
        this.height = height1 + 2;
        widthScaled = width * scale;
        heightScaled = height * scale;
        isAvailable = isAvailableCallback;

        flow = new float[heightScaled, widthScaled];
        flow2 = new float[heightScaled, widthScaled];
        fullFilled = new bool[height, width];
        front = new bool[height, width];
    }

    /// <summary>
    /// Starts water at the middle of the given side of a board cell and marks that cell as front;
    /// board coordinates are shifted by one because of the border.
    /// </summary>
    public void Add(int x, int y, GateSide side)
    {
        x++; //0 converted to map border, so 0 means map cell 0
        y++;

        int x1 = 0;
        int y1 = 0;
        switch (side)
        {
            case GateSide.Up:
                x1 = 3; y1 = 0;
                break;
            case GateSide.Right:
                y1 = 3; x1 = 5;
                break;
            case GateSide.Down:
                x1 = 3; y1 = 5;
                break;
            case GateSide.Left:
                y1 = 3; x1 = 0;
                break;
            default:
                throw new ArgumentOutOfRangeException("side");
        }
        flow[y1 + y * scale, x1 + x * scale] = 1;
        front[y, x] = true;
    }

    /// <summary>
    /// Takes board coordinates; the shift by one skips the border.
    /// </summary>
    public bool IsFlooded(int x, int y)
    {
        return fullFilled[y+1, x+1];
    }

    /// <summary>
    /// Runs one step of flood spreading; isReady stays true only when no subcell gained water this
    /// frame.
    /// </summary>
    public virtual void ManualUpdate()
    {
        isReadyPrev = isReady;
        isReady = true;
        for (int i = 0; i < width; i++) //iterate cells on game board with flooded borders around
            for (int j = 0; j < height; j++)
            {
                if (!front[j, i] // based on water sources, not on flooded cells (isolated flooded area should not become more flooded)
                    || fullFilled[j, i]
                    || !isAvailable(i-1, j-1))
                    continue; // we wait until source of water appear, and we update flow only in front
                
                bool full = true; //is cell is filled fully?
                bool partial = false;
                for (int ii = 0; ii < scale; ii++) //traverse all subcells, re-flows only them
                    for (int jj = 0; jj < scale; jj++)
                    {
						var x=i * scale + ii;
						var y=j * scale + jj;
						// A rate from 0.35 to 1.35 that changes with position and time, scaled by
						// frame time, which makes the front uneven.
						var speed = (Mathf.Abs(Mathf.Sin(x*0.2f+y*0.3f+Time.time)) + 0.35f) * floodScale * Time.deltaTime;
                        float c = flow[y, x];
                        if (x>0)
                        {
                            float l = flow[y, x - 1];
                            if (l >= sourceLimit) c += l*speed;
                        }
                        if (y>0)
                        {
                            float t = flow[y - 1, x];
                            if (t >= sourceLimit) c += t * speed;
                        }
                        if (x+1<widthScaled)
                        {
                            float r = flow[y, x + 1];
                            if (r >= sourceLimit) c += r * speed;

                        }
                        if (y+1<heightScaled)
                        {
                            float b = flow[y + 1, x];
                            if (b > sourceLimit) c += b * speed;
                        }
                        // Water sums from up to four neighbours, so it is clamped to 0..1.
                        c = Mathf.Clamp01(c);

                        // The small margin ignores gains too small to matter; a subcell can only
                        // gain water, never lose it.
                        if (flow2[y, x] + 0.0001f < c)
                        {
                            partial = true;
                            isReady = false;
                            var old = flow2[y, x];
                            flow2[y, x] = c;
                            const float almostOne = 0.9999f;
                            if (old < almostOne && c >= almostOne)
                                FillCellFull(x, y); //special case as flow "increases" decreeasing values
                            else if (c > 0.0001f)
                                FillCellPartially(x, y, c);
                        }
                        if (c < 0.9999f)
                            full = false;
                    }

                // A big cell is reported once, when all its subcells are almost full; fullFilled
                // then removes it from later updates.
                if (full && !fullFilled[j, i])
                {
                    fullFilled[j, i] = true;
                    The.gameLogic.OnWaterFlood(i - 1, j - 1);
                    OnFilledBigCell(i, j);
                }
                // turn ON neighours cells
                if (partial)
                {
                    if (j>0) front[j - 1, i] = true;
                    if (i>0) front[j, i - 1] = true;
                    if (j<height-1) front[j + 1, i] = true;
                    if (i<width-1) front[j, i + 1] = true;
                }
            }

        // Copies the new state into flow so the next frame reads this frame's result.
        for (int i = 0; i < widthScaled; i++) //continue flow from static state, mark all cell as unritty, and repeat process next turn
            for (int j = 0; j < heightScaled; j++)
                flow[j, i] = flow2[j, i];

        // Plays the flow sound only when the water goes from resting to moving.
        if (!isReady && isReadyPrev)
            SoundUtils.PlaySound(SoundFxManager.instance.waterStartToFlow, 1);
    }

    protected abstract void FillCellFull(int x, int y);
    protected abstract void FillCellPartially(int x, int y, float t);
    protected abstract void OnFilledBigCell(int i, int j);
}
