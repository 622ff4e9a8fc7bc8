/*
 * Pairs a block-type discriminator with a value held as object, so any typed use of Value needs a
 * cast.
 */
namespace Aura.Models.DTO.Engine;

public class PPBlockDTO
{
    private readonly BlockTypeDiscriminator blockTypeDiscriminator;

    private readonly object value;

    public BlockTypeDiscriminator BlockTypeDiscriminator => blockTypeDiscriminator;

    public object Value => value;

    public PPBlockDTO(BlockTypeDiscriminator blockTypeDiscriminator, object value)
    {
        this.blockTypeDiscriminator = blockTypeDiscriminator;
        this.value = value;
    }
}
