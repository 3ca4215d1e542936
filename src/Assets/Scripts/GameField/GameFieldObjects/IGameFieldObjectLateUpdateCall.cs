public interface IGameFieldObjectLateUpdateCall
{
    void LateUpdateCall();
}
