/*
 * Keeps the player's seed inventory in two parallel slot arrays, type and power, with currentSeed
 * as the selected slot. A pickup either raises the power of a slot already holding that type, up
 * to 8, or fills the first empty slot. seedPlanted spawns the planted object through
 * gameObjectManager and scales its energy by the selected slot's power. Shields and stands are
 * kept in small ring buffers, and the object whose slot is reused gets a removal script.
 * plantFired sets projectile strength from the held power of the firing type. drawHud draws a
 * centred row of icons with power meters and blinks the last pickup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using com.alrania.engine.util;
using com.alrania.engine.input;
using com.alrania.engine.adapters;
using com.alrania.engine.gameobject;
using com.alrania.engine.script;
using com.alrania.engine;
using com.alrania.engine.font;


namespace com.alrania.games.flowers {
    public class SeedCollection {

        /// <summary>
        /// Ring-buffer sizes: planting one more shield or stand than this starts the removal script
        /// on the object whose slot is reused.
        /// </summary>
        private const int MAX_SHIELDS = 1;
        private const int MAX_STANDS = 5;

        /// <summary>
        /// Animation indices passed to setAnimation. They are numbered apart from the seed type ids
        /// below, and plantFired maps them back to types.
        /// </summary>
        private const int FIRE_STRAIGHT_ANIMATION = 0;
        private const int FIRE_3_WAY_ANIMATION = 1;
        private const int SHIELD_HIGH_RANK_ANIMATION = 2;
        private const int FIRE_UP_ANIMATION = 3;
        private const int FIRE_SPRINKLER_ANIMATION = 4;
        private const int FIRE_DUAL_ANIMATION = 5;
        private const int FIRE_5_WAY_ANIMATION = 6;
        public const int STANDABLE_NACKROS_ANIMATION = 7;
        private const int FIRE_AIM_ANIMATION = 8;
        private const int SHIELD_HIGH_RANK_ANIMATION_2 = 9;
        public const int STANDABLE_THORN_ANIMATION = 10;


        /// <summary>
        /// Seed type ids stored in type[]. 0 marks an empty slot, and id minus 1 indexes typeIcons
        /// and typeNames. seedPlanted sends odd ids down the fire path and even ids down the stand
        /// or shield path.
        /// </summary>
        public const int FIRE_NONE = 0;
        public const int FIRE_STRAIGHT = 1;
        public const int SHIELD_HIGH_RANK = 2;
        public const int FIRE_3_WAY = 3;
        public const int SHIELD_LOW_RANK = 4;
        public const int FIRE_UP = 5;
        public const int SHIELD_IGLOO = 6;
        public const int FIRE_SPRINKLER = 7;
        public const int STANDABLE_NACKROS = 8;
        public const int FIRE_DUAL = 9;
        public const int SHIELD_UNKNOWN_2 = 10;
        public const int FIRE_5_WAY = 11;
        public const int STANDABLE_THORN = 12;
        public const int FIRE_AIM = 13;
        public const int STRIDER = 14;


        Image2D iconSelector;
        /// <summary>
        /// type[i] is the seed held in slot i and power[i] its level from 0 to 8. add fills the
        /// first empty slot, so the non-zero types form a run from slot 0 with no gaps; the HUD
        /// layout and selection wrapping rely on this.
        /// </summary>
        int[] power = new int[20];
        int[] type = new int[20];
        ColorFormatedText[] typeNames = new ColorFormatedText[15];
        Image2D[] typeIcons = new Image2D[15];

        private int currentSeed;
        /// <summary>
        /// The selector's alpha moves by selectorAlphaDir each time the selected icon is drawn,
        /// bouncing between about 0.4 and 1.
        /// </summary>
        private float selectorAlpha = 0.5f;
        private float selectorAlphaDir = 0.03f;
        CharacterIntArray pow = new CharacterIntArray(2);
        /// <summary>
        /// Maps power levels 0 to 8 to projectile animations 0, 2, 3 and on up to 9; entry 9 stays
        /// 0.
        /// </summary>
        int[] powerToFireAnimation = new int[10];
        Engine engine;

        /// <summary>
        /// The recorded id lets removal skip a slot whose object no longer carries the id it had
        /// when it was added.
        /// </summary>
        int shieldObjectIndex;
        GameObject[] shieldObjects;
        int[] shieldUIDs;

        int standObjectIndex;
        GameObject[] standObjects;
        int[] standUIDs;

        Script shieldRemoveScript;
        Image2D powerMeter;
        Image2D shielMeterBkg;
        Image2D redMeter;
        V2 backgroundPosition;
        Script shieldScript;
        Script nullScript = new Script();
        SoundAdapter seedSelectSound;
        GameObject mainStriderWeaponObject;
        /// <summary>
        /// Template object reconfigured by each striderAction call and handed to addObject.
        /// </summary>
        GameObject mainStriderWeaponInit = new GameObject();
        V2 nulloffset = new V2();

        public SeedCollection(Engine engine, Image2D shielMeterBkg, Image2D powerMeter, Image2D redMeter) {
            seedSelectSound = engine.soundEffectCollection.get("sounds/soft_clinc.wav");

            mainStriderWeaponInit.setProperties(engine.getGameObjectPropertiesCollection().get("strider_weapon.g2d"));

            this.powerMeter = powerMeter;
            this.shielMeterBkg = shielMeterBkg;
            this.redMeter = redMeter;
            shieldObjects = new GameObject[MAX_SHIELDS];
            shieldUIDs = new int[MAX_SHIELDS];
            standObjects = new GameObject[MAX_STANDS];
            standUIDs = new int[MAX_STANDS];
            
            powerToFireAnimation[0] = FIRE_STRAIGHT_ANIMATION;
            powerToFireAnimation[1] = SHIELD_HIGH_RANK_ANIMATION;
            powerToFireAnimation[2] = 3;
            powerToFireAnimation[3] = 4;
            powerToFireAnimation[4] = 5;
            powerToFireAnimation[5] = 6;
            powerToFireAnimation[6] = 7;
            powerToFireAnimation[7] = 8;
            powerToFireAnimation[8] = 9;

            
            // Icon file k goes to typeIcons[k] and depicts type id k+1; index 14 stays null.
            typeIcons[0] = engine.imageCollection.getImage("icon_0.png");
            typeIcons[1] = engine.imageCollection.getImage("icon_1.png");
            typeIcons[2] = engine.imageCollection.getImage("icon_2.png");
            typeIcons[3] = engine.imageCollection.getImage("icon_3.png");
            typeIcons[4] = engine.imageCollection.getImage("icon_4.png");
            typeIcons[5] = engine.imageCollection.getImage("icon_5.png");
            typeIcons[6] = engine.imageCollection.getImage("icon_6.png");
            typeIcons[7] = engine.imageCollection.getImage("icon_7.png");
            typeIcons[8] = engine.imageCollection.getImage("icon_8.png");
            typeIcons[9] = engine.imageCollection.getImage("icon_9.png");
            typeIcons[10] = engine.imageCollection.getImage("icon_10.png");
            typeIcons[11] = engine.imageCollection.getImage("icon_11.png");
            typeIcons[12] = engine.imageCollection.getImage("icon_12.png");
            typeIcons[13] = engine.imageCollection.getImage("icon_13.png");

            iconSelector = engine.imageCollection.getImage("icon_selection.png");

            type[0] = FIRE_NONE;
            
            typeNames[0] = new ColorFormatedText("Obtained <255,128,0>Fire Verbascum");
            typeNames[1] = new ColorFormatedText("Obtained <0,192,255>Towering Abelia");
            typeNames[2] = new ColorFormatedText(" Obtained <255,128,0>3-Way Delonix");
            typeNames[3] = new ColorFormatedText("[Low Shield]");
            typeNames[4] = new ColorFormatedText("Obtained <255,128,0>Skyward Orchid");
            typeNames[5] = new ColorFormatedText("[Igloo]");
            typeNames[6] = new ColorFormatedText("Obtained <255,128,0>Sprinkler Abies");
            typeNames[7] = new ColorFormatedText("  Obtained <0,192,255>Water Lily");
            typeNames[8] = new ColorFormatedText("  Obtained <255,128,0>Dual Rose");
            typeNames[9] = new ColorFormatedText("[???]");
            typeNames[10] = new ColorFormatedText("Obtained <255,128,0>5-Way Bergenia");
            typeNames[11] = new ColorFormatedText("  Obtained <0,192,255>Stand Inula");
            typeNames[12] = new ColorFormatedText("  Obtained <255,128,0>Aiming Eurya");
            typeNames[13] = new ColorFormatedText(" Obtained <128,255,128>The Strider!");

            // The same removal script is started on replaced stands as well as on shields.
            shieldRemoveScript = engine.getScriptCollection().get("shield_remove.txt");
            shieldScript = engine.getScriptCollection().get("shield_hirank.txt");

            this.engine = engine;

        }


        /// <summary>
        /// Resets the inventory, then fills slots 0 to 4 with five types at the top power level 8.
        /// </summary>
        public void clearWithPower() {
            clear();
            type[0] = FIRE_5_WAY;
            power[0] = 8;
            type[1] = SHIELD_HIGH_RANK;
            power[1] = 8;
            type[2] = FIRE_UP;
            power[2] = 8;
            type[3] = STANDABLE_THORN;
            power[3] = 8;
            type[4] = FIRE_3_WAY;
            power[4] = 8;

        }

        /// <summary>
        /// Empties every slot and selects slot 0, so getCurrentSeedType returns FIRE_NONE until
        /// something is added.
        /// </summary>
        public void clear() {
            currentSeed = 0;
            for (int i = 0; i < type.Length; i++) {
                type[i] = 0;
                power[i] = 0;
            }
            type[0] = 0;
        }

        public int getCurrentSeedType() {
            return type[currentSeed];
        }

        /// <summary>
        /// Starts the removal script on the object in the shield slot about to be reused. It does
        /// so only while that object is non-null, active and still carries the id recorded by
        /// addShield.
        /// </summary>
        public void removeShield() {
            if (shieldObjects[shieldObjectIndex] != null && shieldObjects[shieldObjectIndex].active && shieldObjects[shieldObjectIndex].id == shieldUIDs[shieldObjectIndex]) {
                shieldObjects[shieldObjectIndex].scriptHolder[0].init(shieldRemoveScript);
            }
        }

        public void removeStand() {
            if (standObjects[standObjectIndex] != null && standObjects[standObjectIndex].active && standObjects[standObjectIndex].id == standUIDs[standObjectIndex]) {
                standObjects[standObjectIndex].scriptHolder[0].init(shieldRemoveScript);
            }
        }


        /// <summary>
        /// Stores the object at the current ring slot, then advances; with MAX_SHIELDS at 1 the
        /// index stays 0.
        /// </summary>
        public void addShield(GameObject shield) {
            shieldObjects[shieldObjectIndex] = shield;
            shieldUIDs[shieldObjectIndex] = shield.id;
            shieldObjectIndex++;
            shieldObjectIndex %= MAX_SHIELDS;
        }

        /// <summary>
        /// Example: with standObjectIndex 4, the stand goes to slot 4 and the index wraps to 0, the
        /// slot holding the oldest of five stands.
        /// </summary>
        public void addStand(GameObject stand) {
            standObjects[standObjectIndex] = stand;
            standUIDs[standObjectIndex] = stand.id;
            standObjectIndex++;
            standObjectIndex %= MAX_STANDS;
        }

        /// <summary>
        /// The tmp argument is overwritten and used only as a local. Energy comes from the power of
        /// the selected slot, not from a lookup of seedType.
        /// </summary>
        public void seedPlanted(int seedType, GameObject tmp, GameObject mainFlowers, Script script) {
            // Even ids are stands, added with group argument 0, or shields, added with argument 2;
            // odd ids are fire plants, added with argument 4. Replacing happens before spawning,
            // so the old object starts its removal script even if the new spawn returns null.
            if ((seedType & 1) == 0) {
                if (seedType == STANDABLE_NACKROS || seedType == STANDABLE_THORN) {
                    removeStand();
                    tmp = engine.gameObjectManager.addObject(0, mainFlowers, script);
                    if (tmp != null) {
                        addStand(tmp);
                    }
                }else {
                    removeShield();
                    tmp = engine.gameObjectManager.addObject(2, mainFlowers, script);
                    if (tmp != null) {
                        addShield(tmp);
                    }
                }
            } else {
                tmp = engine.gameObjectManager.addObject(4, mainFlowers, script);
            }

            // A null result from addObject leaves the object untracked and unconfigured.
            if (tmp == null) {
                return;
            }

            // Example: power 8 gives (8 + 1) * 300 = 2700 energy and power 0 gives 300; energyMax
            // starts equal to it.
            tmp.energy = (power[currentSeed] + 1) * 300;
            tmp.energyMax = tmp.energy;
            if (seedType == SHIELD_HIGH_RANK) {
                tmp.animationRunnerVariables.setAnimation(SHIELD_HIGH_RANK_ANIMATION);
                tmp.scriptHolder[0].init(shieldScript);
            }else if (seedType == STANDABLE_NACKROS || seedType == STANDABLE_THORN) {
                // Stands can be stood on and get collisionWith 2.
                tmp.collisionStandable = true;
                tmp.collisionWith = 2;
                if (seedType == STANDABLE_NACKROS) {
                    tmp.animationRunnerVariables.setAnimation(STANDABLE_NACKROS_ANIMATION);
                }else {
                    tmp.animationRunnerVariables.setAnimation(STANDABLE_THORN_ANIMATION);
                }
            } else if (seedType == FIRE_STRAIGHT) {
                tmp.animationRunnerVariables.setAnimation(FIRE_STRAIGHT_ANIMATION);
            } else if (seedType == FIRE_3_WAY) {
                tmp.animationRunnerVariables.setAnimation(FIRE_3_WAY_ANIMATION);
            } else if (seedType == FIRE_UP) {
                tmp.animationRunnerVariables.setAnimation(FIRE_UP_ANIMATION);
            } else if (seedType == FIRE_SPRINKLER) {
                tmp.animationRunnerVariables.setAnimation(FIRE_SPRINKLER_ANIMATION);
            } else if (seedType == FIRE_DUAL) {
                tmp.animationRunnerVariables.setAnimation(FIRE_DUAL_ANIMATION);
            } else if (seedType == FIRE_5_WAY) {
                tmp.animationRunnerVariables.setAnimation(FIRE_5_WAY_ANIMATION);
            } else if (seedType == FIRE_AIM) {
                tmp.animationRunnerVariables.setAnimation(FIRE_AIM_ANIMATION);
            }

        }

        /// <summary>
        /// lastPickedUpBlink counts the frames left in the pickup blink; add sets it to 60 and each
        /// drawHud call lowers it by one. lastPickedUp is the slot that blinks.
        /// </summary>
        int lastPickedUpBlink = 0;
        int lastPickedUp = 0;


        /// <summary>
        /// Returns true only when the seed is already held at power 8, so the pickup added nothing.
        /// </summary>
        public bool pickedUp(int extraInteger) {
            return add(extraInteger);
        }
        /// <summary>
        /// A query for 0 returns true while any slot is empty.
        /// </summary>
        public bool exists(int extraInteger) {
            for (int i = 0; i < type.Length; i++) {

                if (type[i] == extraInteger) {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Counts non-zero slots; with the gap-free layout this is also one past the last filled
        /// index.
        /// </summary>
        public int numberOfSelectable() {
            int count = 0;
            for (int i = 0; i < type.Length; i++) {
                if (type[i] != 0) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Scans slots in order. The first slot already holding the type gains one power level, up
        /// to 8. Otherwise the first empty slot takes the type, at power 8 for stands and the
        /// strider and at its existing 0 for others. Example: with type = [1, 3, 0, …], add(3)
        /// raises power[1] and add(5) fills slot 2. Returns false when all 20 slots hold other
        /// types.
        /// </summary>
        private bool add(int extraInteger) {
            lastPickedUpBlink = 60;
            for (int i = 0; i < type.Length; i++) {
                if (type[i] == extraInteger) {
                    lastPickedUp = i;
                    if (power[i] < 8) {
                        power[i]++;
                        return false;
                    } else {
                        return true;
                    }
                }
                if (type[i] == 0) {
                    lastPickedUp = i;
                    type[i] = extraInteger;
                    if (type[i] == STANDABLE_NACKROS || type[i] == STANDABLE_THORN || type[i] == STRIDER) {
                        power[i] = 8;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Icons are laid out 20 pixels apart at y 16 in slot order, starting at the centred x for
        /// index 0, so the k-th drawn icon matches getXPositionForIndex(k).
        /// </summary>
        public void drawHud(Font font) {

            if (lastPickedUpBlink > 0) {
                lastPickedUpBlink--;
            }


            int zx = getXPositionForIndex(0);
            int y = 16;

            for (int i = 0; i < type.Length; i++) {
                if (type[i] != 0) {
                    if (currentSeed == i) {
                        drawIcon(i, zx, y, true, font);
                    } else {
                        drawIcon(i, zx, y, false, font);
                    }
                    zx += 20;

                }
            }
        }


        /// <summary>
        /// Returns 0 when the type is not held.
        /// </summary>
        public int getXPositionForType(int type) {
            for (int i = 0; i < this.type.Length; i++) {
                if (this.type[i] == type) {
                    return getXPositionForIndex(i);
                }
            }
            return 0;
        }
        /// <summary>
        /// n filled slots take 20n pixels, and the row is centred as 176 - 10n + 10 + 20 * index.
        /// Example: 3 seeds give 156, 176 and 196.
        /// </summary>
        private int getXPositionForIndex(int index) {
            int zx = 0;

            int i;
            for (i = 0; i < type.Length; i++) {
                if (type[i] != 0) {
                    zx += 20;
                }
            }
            int offset = 176 - zx / 2 + 10 + 20 * index;

            return offset;
        }

        /// <summary>
        /// typeN is a slot index, not a type id.
        /// </summary>
        private void drawIcon(int typeN, int x, int y, bool selected, Font font) {
            float normal = 0.7f;
            float mul = 1.0f;
            // For the last picked-up slot, the colour factors drop to 0 on two frames of every
            // four while the blink runs.
            if (lastPickedUpBlink > 0) {
                if (typeN == lastPickedUp) {
                    if (lastPickedUpBlink % 4 < 2) {
                        mul = 0;
                    }
                }
            }

            int type = this.type[typeN] - 1;

            // The meter fraction is (power + 1) / 9. Power 0 shows 1/9, and power 8 shows exactly
            // 1, which drawMeter draws as the red meter.
            int power = this.power[typeN] + 1;

            typeIcons[type].draw(x, y, 0, 0, 0, 1, 1, selected ? 1.0f : normal, 1, 1, 3, mul, mul, mul, false);
            float pow = power / 9f;
            drawMeter(x - 9, y + 14, pow, selected ? 1.0f : normal, mul);
            if (selected) {
                // The direction flips once alpha reaches 0.4 or 1, so alpha can pass a bound by
                // one step before turning.
                selectorAlpha += selectorAlphaDir;
                if (selectorAlpha <= 0.4f || selectorAlpha >= 1) {
                    selectorAlphaDir = -selectorAlphaDir;
                }
                iconSelector.draw(x, y, 0, 0, 0, 1, 1, selectorAlpha, 1, 1, 3, mul, mul, mul, false);
            }
        }

        /// <summary>
        /// Moving left past slot 0 wraps to the last filled slot; with nothing held the selection
        /// stays put. The sound plays only when there is more than one seed to choose from.
        /// </summary>
        public void moveSelectionLeft() {
            if (numberOfSelectable() == 0) {
                return;
            }
            if (numberOfSelectable() > 1) {
                seedSelectSound.play(1, false);
            }
            currentSeed--;
            if (currentSeed < 0) {
                currentSeed = numberOfSelectable() - 1;
            }
        }
        /// <summary>
        /// Moving right onto an empty slot wraps to slot 0.
        /// </summary>
        public void moveSelectionRight() {
            ++currentSeed;
            if (type[currentSeed] == 0) {
                currentSeed = 0;
            }
            if (numberOfSelectable() > 1) {
                seedSelectSound.play(1, false);
            }
        }



        /// <summary>
        /// Sets a projectile's energy and animation from the power held for the type whose
        /// animation created it. Other animations, or a type not held, use power 0. Example: power
        /// 8 gives energy 720 and animation 9.
        /// </summary>
        public void plantFired(GameObject gameObject, int createdByAnimation) {
            int powerIndex = 0;
            if (createdByAnimation == FIRE_STRAIGHT_ANIMATION) {
                powerIndex = getPowerFor(FIRE_STRAIGHT);
            } else if (createdByAnimation == FIRE_3_WAY_ANIMATION) {
                powerIndex = getPowerFor(FIRE_3_WAY);
            } else if (createdByAnimation == FIRE_UP_ANIMATION) {
                powerIndex = getPowerFor(FIRE_UP);
            } else if (createdByAnimation == FIRE_5_WAY_ANIMATION) {
                powerIndex = getPowerFor(FIRE_5_WAY);
            } else if (createdByAnimation == FIRE_DUAL_ANIMATION) {
                powerIndex = getPowerFor(FIRE_DUAL);
            } else if (createdByAnimation == FIRE_SPRINKLER_ANIMATION) {
                powerIndex = getPowerFor(FIRE_SPRINKLER);
            } else if (createdByAnimation == FIRE_AIM_ANIMATION) {
                powerIndex = getPowerFor(FIRE_AIM);
                // The aimed shot targets the closest running object in group 0, using the position
                // set by setBackgroundPosition.
                gameObject.aimAt(engine.gameObjectManager.getRunningObjects(0).getClosestObject(gameObject.position, false), backgroundPosition, nulloffset);
            }


            gameObject.energy = (powerIndex + 1) * 80;
            gameObject.energyMax = gameObject.energy;
            gameObject.animationRunnerVariables.setAnimation(powerToFireAnimation[powerIndex]);


        }

        /// <summary>
        /// Returns the power of the first slot holding typeI, or 0 when none does; a held type at
        /// power 0 gives the same result.
        /// </summary>
        private int getPowerFor(int typeI) {
            for (int i = 0; i < type.Length; i++) {
                if (type[i] == typeI) {
                    return power[i];
                }
            }
            return 0;
        }


        /// <summary>
        /// Type ids above 0 index typeNames at id minus 1; 0 or below returns null.
        /// </summary>
        public ColoredCharacterIntArray getTextFor(int extraInteger) {
            if (extraInteger > 0) {
                return typeNames[extraInteger - 1].getColoredText();
            }
            return null;
        }


        /// <summary>
        /// Draws the meter background first. When e is exactly 1 it then draws the red meter with
        /// colour factor c on all channels. Otherwise it draws the power meter with e passed where
        /// the other draws pass 1, and c only on the last two colour channels.
        /// </summary>
        public void drawMeter(float x, float y, float e, float alpha, float c) {

            shielMeterBkg.draw(x, y, -8 , 0, 0, 1, 1, alpha, 1, 1, 4, 1, 1, 1, false);
            if (e == 1) {
                redMeter.draw(x, y, -8, 0, 0, 1, 1, alpha, 1, 1, 4.1f, c, c, c, false);
                return;
            }
            powerMeter.draw(x, y, -8, 0, 0, 1, 1, alpha, e, 1, 4.1f, 1, c, c, false);
        }


        public void setBackgroundPosition(V2 backgroundPosition) {
            this.backgroundPosition = backgroundPosition;
        }


        /// <summary>
        /// Demo inventory: two fire types at power 1 and 2.
        /// </summary>
        public void setDemoMode() {
            clear();
            type[0] = FIRE_STRAIGHT;
            power[0] = 1;
            type[1] = FIRE_UP;
            power[1] = 2;
        }

        /// <summary>
        /// Launches the strider weapon from the seed object's position at speed 6 and angle 0. When
        /// the seed object's mirrored x is 1, it uses angle 180 and a mirrored x of -1 instead.
        /// </summary>
        public void striderAction(GameObject seedObject) {
            mainStriderWeaponInit.position.init(seedObject.position);
            mainStriderWeaponInit.movement.speed = 6;
            mainStriderWeaponInit.movement.angle = 0;
            mainStriderWeaponInit.mirrored.x = 1;
            if (seedObject.mirrored.x == 1) {
                mainStriderWeaponInit.mirrored.x = -1;
                mainStriderWeaponInit.movement.angle = 180;
            }

            // Energy is fixed as if power were 8: (8 + 1) * 80 = 720. The spawn uses group
            // argument 3 and the empty nullScript, and mainStriderWeaponObject keeps the result.
            int typeIndex = 8;

            mainStriderWeaponInit.energy = (typeIndex + 1) * 80;
            mainStriderWeaponObject = engine.gameObjectManager.addObject(3, mainStriderWeaponInit, nullScript);

        }
    }


}
