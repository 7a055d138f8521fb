namespace COMMON
{
    /// <summary>
    /// The MCU value of the discovery reply; a short reply leaves it 0, so MSP430 is 0.
    /// </summary>
    public enum INTER_CPU : int { MSP430 = 0, STM32F429 };
}
