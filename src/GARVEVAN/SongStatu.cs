/*
 * Holds the volume state for the Y and B tracks, the mic and music levels and the key level, in a
 * struct whose methods change its own fields, so changes made to a copy stay in that copy. Load
 * sets the defaults and takes the MinVol and MaxVol limits from PriviRa.set. Both tracks share one
 * offset, VolSpan: ShowVOL stores it as the shown volume minus the active track's base, and VolSet
 * and ChangeTack add it back to each base. ShowaTack picks the track the shown volume follows: 0
 * for Y, any other value for B.
 */
namespace GARVEVAN
{
    public struct SongStatu
    {
        private int firstYVol;
        private int firstBVol;
        private int yVol;
        private int bVol;
        private int fdVol;
        private int showVol;

        public int VolSpan;
        public int KeyVol;
        public int ShowYD;
        public int ShowMic;
        public int ShowMusic;
        public int MaxVol;
        public int MinVol;
        public int YC;
        public int BC;
        public int ShowaTack;
        public bool Play;
        public bool Mute;


        public void Load()
        {
            VolSpan = 0;
            MinVol = PriviRa.set.MinVol;
            DZFD = 5;
            MaxVol = PriviRa.set.MaxVol;
            ShowaTack = 1;
            Play = true;
            Mute = false;
            ShowMic = 50;
            ShowMusic = 50;
            KeyVol = 500;
            ShowYD = 50;
            fdVol = 5;
        }

        /// <summary>
        /// Moves ShowYD in steps of 5 within 0..100 when it starts on a multiple of 5, and KeyVol
        /// always becomes ten times it: from the default 50, one step up gives 55 and 550.
        /// </summary>
        public void ChangeYD(bool addordel)
        {
            if (addordel)
            {
                if (ShowYD < 100)
                {
                    ShowYD += 5;
                }
            }
            else
            {
                if (ShowYD > 0)
                {
                    ShowYD -= 5;
                }
            }
            KeyVol = ShowYD * 10;
        }

        /// <summary>
        /// DZFD sets the step used by MicChange, MusicChange and AddorDelVol; the First values are
        /// the bases VolSpan is measured against.
        /// </summary>
        public int DZFD { set { fdVol = value; } }
        public int FirstYVol { set { firstYVol = value; } }
        public int FirstBVol { set { firstBVol = value; } }

        /// <summary>
        /// These add VolSpan to the value given but, unlike VolSet, do not clamp the result.
        /// </summary>
        public int YVOL { get { return yVol; } set { yVol = value + VolSpan; } }
        public int BVOL { get { return bVol; } set { bVol = value + VolSpan; } }

        /// <summary>
        /// Steps ShowMic by fdVol and clamps it to MinVol..MaxVol: at 48 with step 5 and MaxVol 50,
        /// a step up gives 53, then 50.
        /// </summary>
        public void MicChange(bool UpOrDown)
        {
            if (UpOrDown)
            {
                ShowMic += fdVol;
                if (ShowMic > MaxVol)
                {
                    ShowMic = MaxVol;
                    return;
                }
            }
            else
            {
                ShowMic -= fdVol;
                if (ShowMic < MinVol)
                {
                    ShowMic = MinVol;
                }
            }
        }
        public void MusicChange(bool UpOrDown)
        {
            if (UpOrDown)
            {
                ShowMusic += fdVol;
                if (ShowMusic > MaxVol)
                {
                    ShowMusic = MaxVol;
                    return;
                }
            }
            else
            {
                ShowMusic -= fdVol;
                if (ShowMusic < MinVol)
                {
                    ShowMusic = MinVol;
                }
            }
        }
        /// <summary>
        /// Each track is its base plus the shared VolSpan, clamped on its own: base 40 with VolSpan
        /// 15 and MaxVol 50 gives 50.
        /// </summary>
        public void VolSet()
        {
            yVol = firstYVol + VolSpan;
            if (yVol > MaxVol)
            {
                yVol = MaxVol;
            }
            if (yVol < MinVol)
            {
                yVol = MinVol;
            }
            bVol = firstBVol + VolSpan;
            if (bVol > MaxVol)
            {
                bVol = MaxVol;
            }
            if (bVol < MinVol)
            {
                bVol = MinVol;
            }
            //如果用户自己设置的音量，低于最小音量，就设置为最小音量
            //反正如果高于最大音量，就设置为最大音量
            //自动匹配，讲界面上的音量计算到合理的位置
            if (ShowaTack == 0)
            {
                showVol = yVol;
            }
            else
            {
                showVol = bVol;
            }
        }
        /// <summary>
        /// With firstBVol 40 and ShowaTack 1, setting 45 gives VolSpan 5, which the Y track then
        /// shares; the value itself is stored unchecked.
        /// </summary>
        public int ShowVOL
        {
            get
            {
                return showVol;
            }
            set
            {
                showVol = value;
                if (ShowaTack == 0)
                {
                    VolSpan = showVol - firstYVol;
                }
                else
                {
                    VolSpan = showVol - firstBVol;
                }
            }
        }

        /// <summary>
        /// Any value other than 1 switches to 1; the existing VolSpan carries over to the new
        /// track, and YC or BC is returned for it.
        /// </summary>
        public int ChangeTack()
        {
            if (ShowaTack == 1)
            {
                ShowaTack = 0;
                showVol = firstYVol + VolSpan;
                return YC;
            }
            else
            {
                ShowaTack = 1;
                showVol = firstBVol + VolSpan;
                return BC;
            }
        }
        /// <summary>
        /// Goes through ShowVOL so VolSpan follows. Snaps to the limit once a step would reach or
        /// pass it: 47 with step 5 and MaxVol 50 gives 52, so 50.
        /// </summary>
        public void AddorDelVol(bool ad)
        {
            if (ad)
            {
                if (showVol + fdVol >= MaxVol)
                {
                    ShowVOL = MaxVol;
                    return;
                }
                else
                {
                    ShowVOL += fdVol;
                }
            }
            else
            {
                if (showVol - fdVol <= MinVol)
                {
                    ShowVOL = MinVol;
                    return;
                }
                else
                {
                    ShowVOL -= fdVol;
                }
            }
        }
    }
}
