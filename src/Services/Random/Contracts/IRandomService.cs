/*
 * Float in a min–max range, used for attack damage rolls.
 */
namespace Source.Services.Random.Contracts
{
    public interface IRandomService
    {
        float Next(float min, float max);
    }
}
