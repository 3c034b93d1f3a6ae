/*
 * Plain data record pairing an integer Id with an integer Score.
 */
namespace Assets.Scripts.Model
{
    public class CandyInfo
    {
        public int Id;
        public int Score;
    }
}
