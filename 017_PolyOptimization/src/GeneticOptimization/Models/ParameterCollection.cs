/*
 * Ordered list of genes for one chromosome, with mutation limited to parameters that offer more
 * than one option.
 */
namespace PolyOptimization.GeneticOptimization.Models
{
    public class ParameterCollection : List<Parameter>
    {
        private Random random = new Random();

        public List<Parameter> GetMutateableParameters()
        {
            return this.Where(item => item.NumberOfOptions > 1).ToList();
        }

        public void RandomMutation()
        {
            // With no mutable parameter the list lookup throws, so callers check
            // GetMutateableParameters first; IndexOf then finds the chosen gene by reference.
            int randomMutationParameter = random.Next(GetMutateableParameters().Count);

            int indexOfParameter = IndexOf(GetMutateableParameters()[randomMutationParameter]);
            this[indexOfParameter].RandomMutation();
        }

        internal ParameterCollection ShallowCopy()
        {
            var list = new ParameterCollection();
            foreach (var item in this)
            {
                list.Add(item.ShallowCopy());
            }

            return list;
        }
    }
}
