/*
 * What a serializable EF object offers: writing itself into an EFBuffer and reading back.
 */
public interface EFSerialize<T>
{
    string TypeString();
    void Clear();
    void Serialize(ref EFBuffer buffer);
    void DeSerialize(ref EFBuffer buffer);
    void Release();
    void Reset();
}
