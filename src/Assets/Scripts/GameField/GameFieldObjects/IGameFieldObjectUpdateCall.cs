public interface IGameFieldObjectUpdateCall
{
    void UpdateCall();
}
