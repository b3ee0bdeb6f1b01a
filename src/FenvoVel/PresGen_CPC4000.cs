namespace FenvoVel
{
    /// <summary>
    /// http://www.os-b2b.com/media/datasheet/TRTD_-_CPC4000_-_Pressure_Controller_for_500_kPa.pdf
    /// </summary>
    public class PresGen_CPC4000 : PresGen_CPC
    {
    }
}
