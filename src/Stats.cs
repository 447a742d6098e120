using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// The ten best runs of one mode, best score first: stats[0] is the campaign and stats[c+1]
    /// challenge c.
    /// </summary>
    public class Stats
    {
        public const int NUM_ROWS = 10;

        public long[] scores = new long[NUM_ROWS];
        public int[] wave_start = new int[NUM_ROWS];
        public int[] wave_end = new int[NUM_ROWS];
        public int[] seconds = new int[NUM_ROWS];

        /// <summary>
        /// Puts the run in its place by score, below any equal score already kept, and drops the
        /// tenth row when the run ranks above it. A run that ranks below all ten is not kept. An
        /// empty row (wave_start 0: every run starts on a wave of 1 or more) takes any run.
        /// </summary>
        public void AddNewStats(long score, int waveStart, int waveEnd, int enemiesDestroyed, int secs)
        {
            int row = 0;
            while (row < NUM_ROWS && wave_start[row] > 0 && scores[row] >= score)
            {
                row++;
            }
            if (row >= NUM_ROWS)
            {
                return;
            }
            for (int i = NUM_ROWS - 1; i > row; i--)
            {
                scores[i] = scores[i - 1];
                wave_start[i] = wave_start[i - 1];
                wave_end[i] = wave_end[i - 1];
                seconds[i] = seconds[i - 1];
            }
            scores[row] = score;
            wave_start[row] = waveStart;
            wave_end[row] = waveEnd;
            seconds[row] = secs;
        }
    }
}
