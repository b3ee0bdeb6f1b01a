namespace FenvoVel
{
    /// <summary>
    /// http://www.os-b2b.com/media/datasheet/TRTD_-_CPC6000_-_Pressure_Controller_for_3500_kPa.pdf
    /// </summary>
    public class PresGen_CPC6000 : PresGen_CPC
    {

    }
}
